using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// Holds the pooled pieces of honey: its outline, its picture, its debris and its token.
    /// </summary>
    public class GooMechanicNode : MechanicNode<GooMechanicNode>
    {
        [PoolIt]
        public Transform[] GooBorders;
        [PoolIt]
        public Transform[] GooRightInCorners;
        [PoolIt]
        public Transform[] GooOutCorners;
        public GameObject Goo;
        [PoolIt]
        public Transform Debris;
        [PoolIt]
        public AbstractToken Token;
    }
}
