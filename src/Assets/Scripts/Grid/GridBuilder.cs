using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.Domain;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using State;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    /// <summary>
    /// Builds the board of the level that Settings names when the scene starts: the grid of cells,
    /// the map from points to positions, the scale of the pieces and the pieces.
    /// </summary>
    public class GridBuilder : MonoBehaviour
    {
        public static RectGrid<CellController> grid;
        public static IMap3D<RectPoint> map;
        public static Vector3 scale;

        /// <summary>
        /// The side of a cell that the pieces are drawn for; a board too big for the screen gets
        /// smaller cells and pieces scaled down with them.
        /// </summary>
        public float side = 128f;

        private void Start()
        {
            Build();
        }

        public void Build()
        {
            var puzzle = LoadPuzzle();
            var screen = GridUtils.ScreenRect;
            var cellSide = Mathf.Min(side, Mathf.Min(screen.width / puzzle.width, screen.height / puzzle.height));
            scale = Vector3.one * (cellSide / side);
            grid = RectGrid<CellController>.Rectangle(puzzle.width, puzzle.height);
            map = new RectMap(new Vector2(cellSide, cellSide))
                .WithWindow(screen)
                .AlignMiddleCenter(grid).To3DXY();
            foreach (var point in grid)
            {
                var cell = Instantiate(Singleton<Prefabs>.Instance.cell);
                cell.point = point;
                cell.transform.position = map[point];
                cell.transform.localScale = scale;
                grid[point] = cell;
            }

            var entities = SimpleSingleton<EntitiesController>.Instance;
            entities.Clear();
            foreach (var mapEntity in puzzle.mapEntities)
            {
                entities.CreateMapEntity(mapEntity.GetPoint(), Singleton<Prefabs>.Instance.GetByName(mapEntity.name),
                    new JsonPuzzleCell {arrowAngle = mapEntity.arrowAngle});
            }
            SleepyList sleepy;
            if (StateHolder.Instance.Save.sleepyLists.TryGetValue(Settings.Instance.GetLevelName(), out sleepy))
            {
                foreach (var point in sleepy.list)
                    entities.ReplaceWithFixed(new RectPoint(point[0], point[1]));
            }
            Views.Get<BoardViewHandler>().Open();
        }

        /// <summary>
        /// Reads the board from the text asset Hopover/levelN and picks the variant's moves.
        /// </summary>
        private static JsonPuzzle LoadPuzzle()
        {
            var settings = Settings.Instance;
            var puzzle = FileUtils_Blackies.LoadAndDeserializeFromAsset<JsonPuzzle>(
                FileUtils_Blackies.LoadTextAsset("Hopover/" + settings.GetBaseLevelName()));
            puzzle.solution = puzzle.solutions[settings.solutionVariant].value;
            StateHolder.Instance.HopoverPuzzle = puzzle;
            return puzzle;
        }
    }
}
