/*
 * Singleton node exposing the pooled generator exit-mark prefab spawned on generator cells.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
	public class GeneratorMechanicNode : MechanicNode<GeneratorMechanicNode>
    {
        [PoolIt]
        public Transform GeneratorMark;
	}
}
