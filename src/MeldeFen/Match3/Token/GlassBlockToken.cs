/*
 * Fixed, non-interactive block that is never removed by a pop; everything else is inherited from
 * AbstractToken.
 */
using MeldeFen.Match3.Code.Token;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Token {
  public class GlassBlockToken : AbstractToken {
    public override bool IsFixed {
      get {
        return true;
      }
    }

    public override bool IsInteractive {
      get {
        return false;
      }
    }

    public override bool CanBeRemovedByThisPop {
      get {
        return false;
      }
    }
  }
}
