/*
 * Adds nothing to CatController. Its type alone makes Randomize and FillPossibleMoves skip it.
 */
namespace Assets.Scripts.Grid
{
    public class FixedCatController : CatController
    {

    }
}
