using MeldeFen.Match3.Code.Pool;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// Holds the mushroom's debris; after a mushroom flips, and after each move, the goals are
    /// shown again.
    /// </summary>
    public class AmanitaMechanicNode : MechanicNode<AmanitaMechanicNode>
    {
        [PoolIt]
        public Transform Debris;

        private void OnEnable()
        {
            M3Core.Instance.MoveCompletedEvent += OnMoveCompleted;
        }

        private void OnDisable()
        {
            M3Core.Instance.MoveCompletedEvent -= OnMoveCompleted;
        }

        public static void OnMoveCompleted(string source)
        {
            M3Core.Instance.UpdateTargetsView();
        }
    }
}
