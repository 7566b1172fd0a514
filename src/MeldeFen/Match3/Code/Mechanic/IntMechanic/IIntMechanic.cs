/*
 * Mechanic that also carries an integer value that can be read and written.
 */
namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    public interface IIntMechanic : IMechanic
    {
        int IntValue { get; set; }
    }
}
