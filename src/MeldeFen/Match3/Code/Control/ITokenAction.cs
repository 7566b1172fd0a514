/*
 * Reversible token operation, where Do applies it and Undo reverses it.
 */
namespace MeldeFen.Match3.Code.Control
{
    public interface ITokenAction
    {
        void Do();
        void Undo();
    }
}
