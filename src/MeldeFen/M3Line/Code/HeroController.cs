using MeldeFen.Match3.Code.Mechanic.Token.LineBomb;
using UnityEngine;

namespace MeldeFen.M3Line.Code
{
    /// <summary>
    /// A hero of the line mode: it joins at ArrivesAtLevel, strikes the enemy when tokens of its
    /// bonus's colour pop, and its bonus is the line bomb that its colour's big matches make.
    /// </summary>
    public class HeroController : MonoBehaviour
    {
        public int ArrivesAtLevel;
        public int Attack;
        public AbstractLineBonus Bonus;
        public HeroData HeroData;

        /// <summary>
        /// The base attack once more for each card level.
        /// </summary>
        public int GetAttack()
        {
            return Attack * (1 + HeroData.cardLevel);
        }
    }
}
