/*
 * Holds the treasure prefabs for the rocket treasure mechanic, with no pool tags.
 */
using MeldeFen.Match3.Code.Pool;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class RocketTreasureMechanicNode : MechanicNode<RocketTreasureMechanicNode>
    {
        public Transform[] Treasures;
    }
}
