/*
 * Holds the single token prefab for the color match mechanic, marked PoolIt.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class ColorMatchMechanicNode : MechanicNode<ColorMatchMechanicNode>
    {
        [PoolIt]
        public AbstractToken Token;
    }
}
