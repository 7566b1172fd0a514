/*
 * Mechanic with a single parameterless Activate call.
 */
namespace MeldeFen.Match3.Code.Token
{
    public interface IActivatableMechanic
    {
        void Activate();
    }
}
