/*
 * Key for the divider between two grid points that treats the pair as unordered, so (a,b) and
 * (b,a) compare equal.
 */
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Dividers
{
  public struct DividerKey
  {
    private readonly RectPoint _point1;
    private readonly RectPoint _point2;

    public DividerKey(RectPoint point1, RectPoint point2)
    {
      _point1 = point1;
      _point2 = point2;
    }

    public override bool Equals(object obj)
    {
      if (obj == null) return false;
      // A non-DividerKey argument makes this cast throw.
      var that = (DividerKey) obj;
      return that._point1.Equals(_point1) && that._point2.Equals(_point2) || that._point1.Equals(_point2) && that._point2.Equals(_point1);
    }

    public override int GetHashCode()
    {
      // Picks which point is hashed first. For example, (2,3) and (1,1) put (2,3) first in either
      // order.
      bool firstIsBigger = _point1.X > _point2.X || _point1.Y > _point2.Y;
      return (firstIsBigger ? _point1 : _point2).GetHashCode() * 397 ^ (firstIsBigger ? _point2 : _point1).GetHashCode();
    }
  }
}
