using System.Collections.Generic;
using MeldeFen.M3Line.Code;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// The line mode's pieces: the heroes that join by level and the enemy prefabs that a puzzle
    /// names by class.
    /// </summary>
    public class LineMechanicNode : MechanicNode<LineMechanicNode>
    {
        public List<HeroController> Heroes = new List<HeroController>();
        public List<EnemyController> Enemies = new List<EnemyController>();
    }
}
