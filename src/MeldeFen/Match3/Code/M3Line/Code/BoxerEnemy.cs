/*
 * An enemy with four times the base health. On every third completed move while it is enabled, it
 * picks a random candidate token from the board and sets that token's crate value to 1 if the
 * token has a crate mechanic.
 */
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Token;
using MeldeFen.M3Line.Code;
using Gamelogic.Extensions.Algorithms;

namespace MeldeFen.Match3.Code.M3Line.Code
{
    public class BoxerEnemy : EnemyController
    {
        private int _moveCounter;

        public override int GetMaxHealth(int level)
        {
            return base.GetMaxHealth(level) * 4;
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable means moves are only counted while the
        /// enemy is active.
        /// </summary>
        private void OnEnable()
        {
            M3Core.Instance.MoveCompletedEvent += OnMoveCompleted;
        }

        private void OnDisable()
        {
            M3Core.Instance.MoveCompletedEvent -= OnMoveCompleted;
        }

        private void OnMoveCompleted(string source)
        {
            _moveCounter++;
            // Resetting to 0 on each third move keeps the counter small; the count is kept across
            // a disable.
            if (_moveCounter % 3 == 0)
            {
                _moveCounter = 0;

                var tokenList = M3Core.Instance.GetTokensForBonusPosition(false, true);
                tokenList.Shuffle();
                if (tokenList.Count > 0)
                {
                    var crate = tokenList[0].GetMechanic("Crate") as CrateIntMechanic;
                    if (crate != null)
                    {
                        crate.IntValue = 1;
                    }
                }
            }
        }
    }
}
