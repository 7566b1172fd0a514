using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using DG.Tweening;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// Holds the path's covers and walks the dog: each treat given counts one step, and on
    /// activation the dog goes that many cells along the path, swapping places with what stands
    /// there. A dog that reaches a bone takes it for the bone goal.
    /// </summary>
    public class DogPathMechanicNode : MechanicNode<DogPathMechanicNode>, IActivatableMechanic
    {
        [PoolIt]
        public Transform[] Covers;

        private int _steps;

        public void Inc()
        {
            _steps++;
        }

        public void Activate()
        {
            var core = M3Core.Instance;
            for (; _steps > 0; _steps--)
            {
                var dog = core.tokens.Values.OfType<DogToken>().FirstOrDefault();
                if (dog == null) break;
                var path = AbstractToken.directions.Select(d => dog.Point + d)
                    .Where(p => core.Cells.ContainsKey(p) && core.Cells[p]["PathCell"] > 0 && !dog.Journal.Contains(p.ToString())).ToList();
                if (path.Count == 0) break;
                var next = path[0];
                dog.Journal.Add(dog.Point.ToString());
                AbstractToken other;
                core.tokens.TryGetValue(next, out other);
                if (other is DogBoneToken)
                {
                    core.RemoveByPoint(next);
                    core.PuzzleValues.IncTarget(PuzzleTargetType.DogBone, TokenColor.All, 1);
                    other = null;
                }
                core.tokens.Remove(dog.Point);
                if (other != null)
                {
                    other.Point = dog.Point;
                    core.tokens[other.Point] = other;
                    other.ResetTokenPosition();
                }
                else
                {
                    // The cell the dog leaves stays empty until gravity fills it.
                    core.Gravity.TEST_MarkedForFallDown[dog.Point.X] = true;
                }
                dog.Point = next;
                core.tokens[next] = dog;
                dog.transform.DOLocalMove(core.map[next], core.simulationDurationPerCell);
            }
        }
    }
}
