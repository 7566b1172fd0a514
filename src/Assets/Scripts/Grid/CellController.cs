using Assets.MeldeFen.Common.Utils;
using Gamelogic.Grids;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    /// <summary>
    /// A cell of the hop-over board.
    /// </summary>
    public class CellController : MonoBehaviour
    {
        public RectPoint point;

        /// <summary>
        /// True while the piece on the top layer here is an obstacle (a cat or a gun).
        /// </summary>
        public bool HasObstacle
        {
            get
            {
                var mapEntity = SimpleSingleton<EntitiesController>.Instance.GetByPoint(point, MapLayer.Top);
                return mapEntity != null && mapEntity.IsObstacle;
            }
        }
    }
}
