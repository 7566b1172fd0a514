/*
 * Holds the single token prefab for the colored tractor mechanic, marked PoolIt.
 */
using UnityEngine;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class ColoredTractorMechanicNode : MechanicNode<ColoredTractorMechanicNode>
    {
        [PoolIt]
        public AbstractToken Token;
    }
}
