/*
 * Ice gun: when hopped over, it slides one cell opposite its facing if that cell is inside the
 * grid and has no obstacle. Otherwise it just calls back.
 */
using System;
using Gamelogic.Grids;

namespace Assets.Scripts.Grid
{
    public class HeavyGunController : GunController
    {
        public override void OnHoppedOver(Action callback)
        {
            var arrowVector = GetArrowVector();
            var negate = arrowVector.Negate();
            var newPoint = point + negate;
            if (GridBuilder.grid.Contains(newPoint) && !GridBuilder.grid[newPoint].HasObstacle)
                Slide(GridBuilder.map[newPoint], point, newPoint, false, callback, 0.3f);
            else
                callback.Invoke();
        }

        public override string GetPostfix()
        {
            return "ICE";
        }
    }
}
