/*
 * Holds the colored box tk2d sprite prefab, marked PoolIt.
 */
using MeldeFen.Match3.Code.Pool;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class ColoredBoxMechanicNode : MechanicNode<ColoredBoxMechanicNode>
    {
        [PoolIt]
        public tk2dSprite Box;
    }
}
