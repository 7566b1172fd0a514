using System.Collections.Generic;
using System.Linq;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Code.Tutorial;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using UnityEngine;

namespace Assets.MeldeFen.Match3
{
    /// <summary>
    /// The token prefabs and goal pictures of the board, found by name: a token by its class
    /// name, a goal picture by its target type, followed by "_" and the colour for a coloured goal.
    /// </summary>
    public class M3Prefabs : Singleton<M3Prefabs>
    {
        public List<GameObject> Prefabs = new List<GameObject>();

        public InstructorController instructorBlock;
        public FingerController instructorFinger;
        public Transform instructorMask;

        public GameObject GetGOByName(string name)
        {
            return Prefabs.FirstOrDefault(p => p != null && p.name == name);
        }

        public AbstractToken GetTokenByName(string name)
        {
            return Prefabs.Select(p => p.GetComponent<AbstractToken>()).FirstOrDefault(t => t != null && t.GetType().Name == name);
        }

        /// <summary>
        /// The goal's own picture, else the one named by its type and colour, else by its type.
        /// </summary>
        public GameObject GetGOByTargetTypeInst(PuzzleTargetInst target, TokenColor color)
        {
            var icon = target.IconGO();
            if (icon is Component) return ((Component)icon).gameObject;
            return icon as GameObject ?? GetGOByName(target.Type + "_" + color) ?? GetGOByName(target.Type.ToString());
        }
    }
}
