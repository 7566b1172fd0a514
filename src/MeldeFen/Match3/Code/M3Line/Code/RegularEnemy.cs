/*
 * An enemy that keeps the base class's unchanged phase-based max health.
 */
using MeldeFen.M3Line.Code;

namespace MeldeFen.Match3.Code.M3Line.Code
{
    public class RegularEnemy : EnemyController
    {
        public override int GetMaxHealth(int level)
        {
            return base.GetMaxHealth(level);
        }
    }
}
