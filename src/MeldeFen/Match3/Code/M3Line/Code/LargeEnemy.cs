/*
 * An enemy whose max health is three times the phase-based base value.
 */
using MeldeFen.M3Line.Code;

namespace MeldeFen.Match3.Code.M3Line.Code
{
    public class LargeEnemy : EnemyController
    {
        public override int GetMaxHealth(int level)
        {
            return base.GetMaxHealth(level) * 3;
        }
    }
}
