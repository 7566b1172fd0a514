/*
 * Replays one recorded slide backwards: the entity now at p1 slides to the map cell for p2, the
 * callback is handed on to Slide, and a simple arrow is rebuilt at p2 with the stored angle if one
 * was recorded.
 */
using Assets.Scripts.Grid;
using Assets.Scripts.Input;
using Assets.MeldeFen.Common.Utils;
using Gamelogic.Grids;

namespace Assets.Scripts.Undo {

    public class SlideStep {

        public RectPoint p1;
        public RectPoint p2;
        public bool hasSimpleArrow;
        public float arrowAngle;

        public SlideStep() {
        }

        public void Undo(System.Action callback) {
            MapEntity mapEntity = SimpleSingleton<EntitiesController>.Instance.GetByPoint(p1);
            // p1 is the cell the entity occupies now and p2 the cell it returns to.
            mapEntity.Slide(GridBuilder.map[p2], p1, p2, true, () => callback.Invoke(), 0.07f);

            // The arrow is created straight after the slide starts, without waiting for the
            // callback.
            if (hasSimpleArrow) {
                SimpleSingleton<EntitiesController>.Instance.CreateMapEntity(p2, Gamelogic.Extensions.Singleton<Prefabs>.Instance.GetByName("SimpleArrow"),
                    new Domain.JsonPuzzleCell { arrowAngle = arrowAngle });
            }
        }

    }

}
