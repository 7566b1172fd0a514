/*
 * Lets content be changed to a given integer value.
 */
namespace MeldeFen.Match3.Code.Token
{
    public interface ICanChangeContent
    {
        void ChangeValue(int value);
    }
}
