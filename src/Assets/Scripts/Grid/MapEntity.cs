/*
 * Base for objects placed on the grid. It holds the entity's cell and exposes overridable layer,
 * rotation, obstacle, view and hop hooks. Facing comes from the z angle in 90° steps, Rotate turns
 * the entity 90° clockwise, and ToJson writes the name, cell and angle. FillPossibleMoves lists
 * jumps for movable cats over a blocked neighbour into a free cell two steps away, in eight
 * directions. Slide records an undo step when the fx controller is the concrete Fx.FxController,
 * moves the entity in EntitiesController, then hands the animation to the fx controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.Domain;
using Assets.Scripts.Input;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    public abstract class MapEntity : MonoBehaviour
    {
        public RectPoint point;

        /// <summary>
        /// Eight neighbour offsets, so cats can also jump diagonally.
        /// </summary>
        private RectPoint[] directions = new[]
        {
            RectPoint.North,
            RectPoint.NorthEast,
            RectPoint.East,
            RectPoint.SouthEast,
            RectPoint.South,
            RectPoint.SouthWest,
            RectPoint.West,
            RectPoint.NorthWest
        };

        /// <summary>
        /// Indexed by quarter turns of the z angle: 0° West, 90° South, 180° East, 270° North.
        /// </summary>
        private readonly RectPoint[] Vectors = new[]
        {
            RectPoint.West,
            RectPoint.South,
            RectPoint.East,
            RectPoint.North
        };

        /// <summary>
        /// By default it calls back at once. callback must not be null.
        /// </summary>
        public virtual void OnHoppedOver(Action callback)
        {
            callback.Invoke();
        }

        /// <summary>
        /// Default layer is Top. Arrows use Bg, the finish uses Fin and hint arrows use
        /// HintOverlay.
        /// </summary>
        public virtual MapLayer Layer
        {
            get { return MapLayer.Top; }
        }

        public virtual bool IsRotatable
        {
            get { return false; }
        }

        public virtual bool IsObstacle
        {
            get { return false; }
        }

        public void FillPossibleMoves(RectGrid<CellController> grid, List<Nodes.MoveAction> possibleMoves)
        {
            var isCat = this is CatController;
            var isFixedCat = this is FixedCatController;
            // Non-cats and fixed cats add no moves.
            if (!isCat || isFixedCat)
                return;
            foreach (RectPoint direction in directions)
                CheckDirection(grid, direction, possibleMoves);
        }

        /// <summary>
        /// Both cells must lie inside the grid, the adjacent one with an obstacle and the far one
        /// without. For example, a cat at (2,2) going East needs (3,2) blocked and (4,2) free, and
        /// then adds the move (2,2)→(4,2).
        /// </summary>
        private void CheckDirection(RectGrid<CellController> grid, RectPoint direction,
                                    List<Nodes.MoveAction> possibleMoves)
        {
            var firstPoint = point + direction;
            var first = grid.Contains(firstPoint) ? grid[firstPoint] : null;
            var secondPoint = firstPoint + direction;
            var second = grid.Contains(secondPoint) ? grid[secondPoint] : null;
            if (first != null && second != null)
            {
                var firstObstacle = first.HasObstacle;
                var secondObstacle = second.HasObstacle;
                if (firstObstacle && !secondObstacle) possibleMoves.Add(new Nodes.MoveAction {point1 = point, point2 = secondPoint});
            }
        }

        /// <summary>
        /// The undo entry stores the move reversed, from p2 back to p1. It also records whether a
        /// SimpleArrowController sits on Bg at p1, and that arrow's angle, or 0 when there is none.
        /// The entry is appended to the last step, so at least one step must exist. GridBuilder.map
        /// turns newPosition back into a cell for MoveToOnlyPoint.
        /// </summary>
        public void Slide(Vector3 newPosition, RectPoint p1, RectPoint p2, bool ignoreUndo, Action callback, float duration = 0.3f)
        {
            if (!ignoreUndo && Singleton<InputController>.Instance.fxController is Fx.FxController)
            {
                var arrow = SimpleSingleton<EntitiesController>.Instance.GetByPoint(p1, MapLayer.Bg);
                Singleton<InputController>.Instance.steps.Last().AddSlide(new Undo.SlideStep
                {
                    p1 = p2,
                    p2 = p1,
                    hasSimpleArrow = arrow is SimpleArrowController,
                    arrowAngle = arrow == null ? 0 : SimpleSingleton<EntitiesController>.Instance.GetByPoint(p1, MapLayer.Bg).GetAngle()
                });
            }
            SimpleSingleton<EntitiesController>.Instance.MoveToOnlyPoint(GridBuilder.map[newPosition], this);
            Singleton<InputController>.Instance.fxController.Slide(this, newPosition, callback, duration);
        }

        public virtual void KillTweens()
        {
        }

        public virtual void UpdateView()
        {
        }

        public virtual void Init()
        {
        }

        public Vector3 GetPosition()
        {
            return GridBuilder.map[point];
        }

        public RectPoint GetArrowVector()
        {
            // localEulerAngles.z lies in [0,360), so the index truncates to 0..3. For example,
            // z=270 gives 3 (North), and z=89 truncates to 0 (West).
            var index = (int) ((transform.localEulerAngles.z/90.0f)%4);
            return Vectors[index];
        }

        public virtual void Rotate()
        {
            // so far overridden by only one class
            var localEulerAngles = transform.localEulerAngles;
            // From 0° (West) this becomes -90°, which reads back as 270°, so GetArrowVector now
            // returns North.
            localEulerAngles.z = localEulerAngles.z - 90f;
            transform.localEulerAngles = localEulerAngles;
        }

        /// <summary>
        /// This is the angle written by ToJson and recorded in Slide's undo entries.
        /// </summary>
        public float GetAngle()
        {
            return transform.localEulerAngles.z%360;
        }

        public JsonMapEntity ToJson()
        {
            return new JsonMapEntity {name = GetName(), position = new[] {point.X, point.Y}, arrowAngle = GetAngle()};
        }

        /// <summary>
        /// Every "Controller" is removed from the runtime type name, so CatController gives "Cat"
        /// and DoubleCatController gives "DoubleCat".
        /// </summary>
        public string GetName()
        {
            return GetType().Name.Replace("Controller", string.Empty);
        }
    }
}
