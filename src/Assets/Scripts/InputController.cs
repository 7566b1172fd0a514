using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.Domain;
using Assets.Scripts.Fx;
using Assets.Scripts.Grid;
using Assets.Scripts.Nodes;
using Assets.Scripts.Undo;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using State;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// The hop-over player's hand: a press on a cat picks it, a release on a cell it can jump to
    /// makes the jump, and each jump is a step that Undo takes back.
    /// </summary>
    public class InputController : Singleton<InputController>
    {
        public IFxController fxController = new FxController();
        public List<Step> steps = new List<Step>();
        public bool showingSolution;
        private CatController selected;
        private RectPoint? hintPoint;
        private Transform pin;

        public static JsonSave save
        {
            get { return StateHolder.Instance.Save; }
        }

        private static EntitiesController entities
        {
            get { return SimpleSingleton<EntitiesController>.Instance; }
        }

        private void Update()
        {
            if (!InGameMouseHandler.canDoActions) return;
            if (UnityEngine.Input.GetMouseButtonDown(0)) Press(PointerPoint());
            if (UnityEngine.Input.GetMouseButtonUp(0)) Release(PointerPoint());
        }

        private static RectPoint PointerPoint()
        {
            return GridBuilder.map[Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition)];
        }

        private void Press(RectPoint point)
        {
            var cat = entities.GetByPoint(point, MapLayer.Top) as CatController;
            if (cat == null || cat is FixedCatController) return;
            selected = cat;
            cat.EnableHighlight(true);
        }

        private void Release(RectPoint point)
        {
            if (selected == null) return;
            var cat = selected;
            selected = null;
            cat.EnableHighlight(false);
            var moves = new List<MoveAction>();
            cat.FillPossibleMoves(GridBuilder.grid, moves);
            if (moves.Any(move => move.point2 == point)) Jump(cat, point);
        }

        public List<MoveAction> GetPossibleMoves()
        {
            var moves = new List<MoveAction>();
            foreach (var mapEntity in entities.GetByLayer(MapLayer.Top))
                mapEntity.FillPossibleMoves(GridBuilder.grid, moves);
            return moves;
        }

        /// <summary>
        /// Won when one cat is left and it stands on the finish.
        /// </summary>
        public bool IsWin()
        {
            var cats = entities.GetByLayer(MapLayer.Top).Where(mapEntity => mapEntity is CatController).ToList();
            return cats.Count == 1 && entities.GetByPoint(cats[0].point, MapLayer.Fin) != null;
        }

        public void Undo()
        {
            if (steps.Count == 0 || !InGameMouseHandler.canDoActions) return;
            InGameMouseHandler.canDoActions = false;
            var step = steps.Last();
            steps.Remove(step);
            step.Undo();
        }

        /// <summary>
        /// The cat jumps, then the piece it hopped over reacts, then the cat slides on arrows.
        /// </summary>
        private void Jump(CatController cat, RectPoint point)
        {
            InGameMouseHandler.canDoActions = false;
            steps.Add(new Step(OnStill));
            var start = cat.point;
            var hopped = entities.GetByPoint(new RectPoint((start.X + point.X) / 2, (start.Y + point.Y) / 2), MapLayer.Top);
            steps.Last().AddSlide(new SlideStep {p1 = point, p2 = start});
            entities.MoveToOnlyPoint(point, cat);
            cat.Jump(GridBuilder.map[point], start, point, () => HopOver(hopped, () => SlideOnArrows(cat, OnStill)));
        }

        /// <summary>
        /// A hopped cat puffs (a double cat loses its helmet first); a hopped gun fires along its
        /// facing, then reacts as its kind does.
        /// </summary>
        private void HopOver(MapEntity mapEntity, Action callback)
        {
            var cat = mapEntity as CatController;
            if (cat != null)
            {
                cat.PuffOnJumpOver(callback);
                return;
            }
            var gun = mapEntity as GunController;
            if (gun != null)
            {
                gun.Boom();
                Shoot(gun.point, gun.GetArrowVector());
            }
            var start = mapEntity.point;
            mapEntity.OnHoppedOver(() =>
            {
                if (mapEntity.point == start) callback();
                else SlideOnArrows(mapEntity, callback);
            });
        }

        /// <summary>
        /// The first piece in the line puffs if it is a cat; any piece stops the shot.
        /// </summary>
        private void Shoot(RectPoint point, RectPoint direction)
        {
            for (var target = point + direction; GridBuilder.grid.Contains(target); target = target + direction)
            {
                var mapEntity = entities.GetByPoint(target, MapLayer.Top);
                if (mapEntity == null) continue;
                var cat = mapEntity as CatController;
                if (cat != null) cat.PuffOnShot(() => { });
                return;
            }
        }

        /// <summary>
        /// A piece on an arrow slides one cell along it while that cell is in the grid and free;
        /// a simple arrow slid from is used up.
        /// </summary>
        private void SlideOnArrows(MapEntity mapEntity, Action callback)
        {
            var arrow = entities.GetByPoint(mapEntity.point, MapLayer.Bg);
            var next = arrow == null ? mapEntity.point : mapEntity.point + arrow.GetArrowVector();
            if (arrow == null || entities.GetByPoint(mapEntity.point, MapLayer.Top) != mapEntity
                || !GridBuilder.grid.Contains(next) || GridBuilder.grid[next].HasObstacle)
            {
                callback();
                return;
            }
            mapEntity.Slide(GridBuilder.map[next], mapEntity.point, next, false, () => SlideOnArrows(mapEntity, callback));
            var simpleArrow = arrow as SimpleArrowController;
            if (simpleArrow != null) simpleArrow.Disappear();
        }

        /// <summary>
        /// After a jump or an undo: a win goes into the save; the board shows Undo while there is a
        /// step, and highlights Restart when no move is left and the level is not won.
        /// </summary>
        private void OnStill()
        {
            InGameMouseHandler.canDoActions = true;
            var isWin = IsWin();
            var levelName = Settings.Instance.GetLevelName();
            if (isWin && !save.completed.Contains(levelName))
            {
                save.completed.Add(levelName);
                StateHolder.Instance.SaveGame();
            }
            Views.Get<BoardViewHandler>().UpdateButtons(steps.Count > 0, !isWin && GetPossibleMoves().Count == 0);
            if (showingSolution) HighlightSolutionStep();
        }

        /// <summary>
        /// The level's cats that make no jump in the variant's solution, but a double cat (the solution
        /// needs its helmet), one a walkthrough step: the piece now at each one's cell, null once it is
        /// hopped away.
        /// </summary>
        public List<MapEntity> GetNotJumpingMapEntities()
        {
            return NotJumpingCats().Select(cat => entities.GetByPoint(cat.GetPoint(), MapLayer.Top)).ToList();
        }

        /// <summary>
        /// The solution followed from the start: each move's cat is the one last come to its cell.
        /// </summary>
        private static List<JsonMapEntity> NotJumpingCats()
        {
            var puzzle = StateHolder.Instance.HopoverPuzzle;
            var cats = puzzle.mapEntities.Where(mapEntity => mapEntity.name.EndsWith("Cat")).ToList();
            var places = cats.ToDictionary(cat => cat.GetPoint(), cat => cat);
            var jumpers = new HashSet<JsonMapEntity>();
            foreach (var move in puzzle.solution)
            {
                var cat = places[new RectPoint(move[0], move[1])];
                places[new RectPoint(move[2], move[3])] = cat;
                jumpers.Add(cat);
            }
            return cats.Where(cat => cat.name != "FixedCat" && cat.name != "DoubleCat" && !jumpers.Contains(cat)).ToList();
        }

        /// <summary>
        /// The opened steps of the walkthrough: the first put the cats that make no jump to sleep, on
        /// the board as the level starts only; the later show the next jump, a hint arrow over its cat
        /// and the pin on its landing cell.
        /// </summary>
        public void HighlightSolutionStep()
        {
            showingSolution = true;
            var opened = save.solutionOnLevels[Settings.Instance.GetLevelName()];
            var sleepers = GetNotJumpingMapEntities();
            foreach (var cat in sleepers.Take(opened).Where(cat => steps.Count == 0 && cat is CatController && !(cat is FixedCatController)))
                fxController.AddSleepy(cat.point);
            if (hintPoint.HasValue) entities.DestroyByPoint(hintPoint.Value, MapLayer.HintOverlay);
            if (pin != null) Destroy(pin.gameObject);
            hintPoint = null;
            var solution = StateHolder.Instance.HopoverPuzzle.solution;
            if (steps.Count >= Math.Min(opened - sleepers.Count, solution.Count)) return;
            var move = solution[steps.Count];
            hintPoint = new RectPoint(move[0], move[1]);
            entities.CreateMapEntity(hintPoint.Value, Singleton<Prefabs>.Instance.GetByName("HintArrow"));
            pin = Instantiate(Singleton<Prefabs>.Instance.solutionPin).transform;
            pin.position = GridBuilder.map[new RectPoint(move[2], move[3])];
        }
    }
}
