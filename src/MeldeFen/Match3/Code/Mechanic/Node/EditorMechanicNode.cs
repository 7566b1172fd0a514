using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// Holds the level editor's pictures: the move mark of auto-play and the icons of the board
    /// settings.
    /// </summary>
    public class EditorMechanicNode : MechanicNode<EditorMechanicNode>
    {
        public GameObject Mark;
        public GameObject ColorsIcon;
        public GameObject HeightIcon;
        public GameObject WidthIcon;
        public GameObject MovesLeftIcon;
    }
}
