/*
 * Swaps two tokens in the grid model as an undoable action. Do swaps by point. Undo pops the last
 * two entries of the shared ordered token set, swaps back, re-adds both in popped order, and hands
 * the first one popped to LineControl.PutUp.
 */
using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Control
{
  public class SwapTokenAction : ITokenAction
  {
    private readonly RectPoint _p1;
    private readonly RectPoint _p2;
    private readonly OrderedSet<AbstractToken> _tokens;

    public SwapTokenAction(RectPoint p1, RectPoint p2, OrderedSet<AbstractToken> tokens)
    {
      _p1 = p1;
      _p2 = p2;
      _tokens = tokens;
    }

    public void Do()
    {
      Swap(_p1, _p2);
    }

    public void Undo()
    {
      // Undo assumes the set's two most recent entries belong to this swap.
      var t1 = _tokens.Last();
      _tokens.Remove(t1);
      var t2 = _tokens.Last();
      _tokens.Remove(t2);

      Swap(_p2, _p1);
      _tokens.Add(t1);
      _tokens.Add(t2);

      LineControl.PutUp(t1);
    }

    private static void Swap(RectPoint p1, RectPoint p2)
    {
      var m3Core = Singleton<M3Core>.Instance;
      var first = m3Core.tokens[p1];
      var second = m3Core.tokens[p2];
      m3Core.SwapTokensInModel(first, second);
      // Positions are reset after the model swap so each token's placement matches its new point.
      first.ResetTokenPosition();
      second.ResetTokenPosition();
    }
  }
}
