using System.Collections.Generic;
using MeldeFen.Match3.Code.Pool;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// Holds the top cover's pieces and the points that a cover hides.
    /// </summary>
    public class TopCoverMechanicNode : MechanicNode<TopCoverMechanicNode>
    {
        public static readonly HashSet<RectPoint> coveredPoints = new HashSet<RectPoint>();

        [PoolIt]
        public Transform Cover;
    }
}
