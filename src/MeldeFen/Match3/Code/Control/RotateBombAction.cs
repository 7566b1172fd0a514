/*
 * Replaces the line bomb at a fixed grid point with the token named by its InvertedTokenName. Do
 * and Undo run the same toggle, so Undo restores the original only if the inverted token names it
 * back.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Token.LineBomb;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Control
{
  public class RotateBombAction : ITokenAction
  {
    private readonly RectPoint _point;

    public RotateBombAction(RectPoint point)
    {
      _point = point;
    }

    public void Do()
    {
      ToggleLineBomb();
    }

    public void Undo()
    {
      ToggleLineBomb();
    }

    private void ToggleLineBomb()
    {
      var bomb = Singleton<M3Core>.Instance.tokens[_point] as AbstractLineBombToken;
      // Nothing happens when the point holds no line bomb or the bomb has no inverted name.
      if (bomb != null && !string.IsNullOrEmpty(bomb.InvertedTokenName))
      {
        Singleton<M3Core>.Instance.RemoveByPoint(bomb.Point);
        var token = Singleton<M3Core>.Instance.AddByPoint(bomb.Point, Singleton<M3Prefabs>.Instance.GetTokenByName(bomb.InvertedTokenName));
        // The old bomb's serialized args are copied onto the new token.
        token.LoadArgs(bomb.ToJson().args);
      }
    }
  }
}
