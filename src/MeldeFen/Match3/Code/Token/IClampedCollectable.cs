/*
 * Collectable that reports its clamp range as an int array.
 */
namespace MeldeFen.Match3.Code.Token
{
    public interface IClampedCollectable
    {
        int[] GetClampRange();
    }
}
