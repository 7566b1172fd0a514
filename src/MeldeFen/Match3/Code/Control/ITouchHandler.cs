/*
 * Receives touches as grid points; OnDown and OnUp also carry the Vector3 position, while OnDrag
 * has only the point.
 */
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Control
{
    public interface ITouchHandler
    {
        void OnDrag(RectPoint point);
        void OnUp(RectPoint point, Vector3 position);
        void OnDown(RectPoint point, Vector3 position);
    }
}
