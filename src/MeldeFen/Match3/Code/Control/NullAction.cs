/*
 * An ITokenAction whose Do and Undo both do nothing.
 */
namespace MeldeFen.Match3.Code.Control
{
  public class NullAction : ITokenAction
  {
    public NullAction()
    {
    }

    public void Do()
    {
    }

    public void Undo()
    {
    }
  }
}
