using UnityEngine;

namespace MeldeFen.Match3
{
    /// <summary>
    /// View rules that differ between the level editor and the game.
    /// </summary>
    public interface IUtils
    {
        void UpdateLillyPad(CellController cell);
        void UpdateTokenPartView(Transform prefab, Transform partTr);
        void UpdateTeleportUI(CellController cell, int teleportNumber);
    }
}
