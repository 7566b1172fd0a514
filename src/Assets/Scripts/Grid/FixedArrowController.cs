/*
 * Adds nothing to ArrowController. Only its type differs, so GetName gives "FixedArrow".
 */
namespace Assets.Scripts.Grid
{
    public class FixedArrowController : ArrowController
    {
    }
}
