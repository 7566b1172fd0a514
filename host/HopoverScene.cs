// The hop-over scene built in code: the camera, the prefabs of the pieces (blank placeholders with
// the children the code looks up), the input and the board builder; prints the board and drives it.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts;
using Assets.Scripts.Grid;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Build runs as the HopoverScene builder: it calls GameScene.BuildCommon, fills a Prefabs
    /// component with piece prefabs made by Piece (which Cat and Gun extend), then adds the
    /// InputController and GridBuilder that lay out the board. Jump and Render both read
    /// GridBuilder's static map and grid, so they only work once the scene has loaded and the
    /// builder has filled them. Jump steps frames itself, and GameScene.Run settles after it before
    /// rendering. GameScene.Render appends this Render only when a GridBuilder exists.
    /// </summary>
    public static class HopoverScene
    {
        public static void Build()
        {
            // BuildCommon also sets GameScene.Board to null, so swap and tap commands no longer go
            // to a match-3 board in this scene.
            GameScene.BuildCommon();
            var camera = new GameObject("MainCamera");
            camera.AddComponent<Camera>();
            camera.AddComponent<tk2dCamera>();
            var prefabs = new GameObject("Prefabs").AddComponent<Prefabs>();
            prefabs.cell = Engine.CreatePrefab("Cell").AddComponent<Assets.Scripts.Grid.CellController>();
            var helmet = Engine.CreatePrefab("Helmet").AddComponent<Animation>();
            helmet.AddClip(new AnimationClip(), "HelmetFalling");
            prefabs.helmet = helmet.transform;
            prefabs.nightcap = Engine.CreatePrefab("Nightcap").AddComponent<tk2dSprite>();
            prefabs.solutionPin = Engine.CreatePrefab("SolutionPin").AddComponent<tk2dSprite>();
            prefabs.mapEntities = new List<MapEntity>
            {
                Cat<SimpleCatController>("SimpleCat"), Cat<DoubleCatController>("DoubleCat"), Cat<FixedCatController>("FixedCat"),
                Gun<SimpleGunController>("Gun"), Gun<HeavyGunController>("HeavyGun"),
                Piece<SimpleArrowController>("SimpleArrow", "Sprite"), Piece<FixedArrowController>("FixedArrow", "Sprite"),
                Piece<FinishController>("Finish", "Stars/1", "Stars/2", "Stars/3"), Piece<HintArrowController>("HintArrow", "Sprite")
            };
            new GameObject("InputController").AddComponent<InputController>();
            new GameObject("GridBuilder").AddComponent<GridBuilder>();
            var board = Views.Get<BoardViewHandler>();
            // Each AudioClip field of the board view's handler gets a blank clip named after the
            // field.
            foreach (var field in board.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip)))
                field.SetValue(board, new AudioClip {name = field.Name});
        }

        /// <summary>
        /// A piece prefab with a blank sprite under each child path.
        /// </summary>
        private static T Piece<T>(string name, params string[] children) where T : MapEntity
        {
            var prefab = Engine.CreatePrefab(name);
            foreach (var path in children)
            {
                var parent = prefab.transform;
                foreach (var part in path.Split('/'))
                    parent = parent.Find(part) ?? Engine.CreatePrefab(part, parent).transform;
                parent.gameObject.AddComponent<tk2dSprite>();
            }
            return prefab.AddComponent<T>();
        }

        private static T Cat<T>(string name) where T : CatController
        {
            // A cat has its Body, Shadow and Selection sprites, and Selection points at the child
            // that Piece made.
            var cat = Piece<T>(name, "Body", "Shadow", "Selection");
            cat.gameObject.AddComponent<Animation>();
            cat.Selection = cat.transform.Find("Selection");
            cat.puff = Engine.CreatePrefab("Puff", cat.transform).AddComponent<ParticleSystem>();
            return cat;
        }

        private static T Gun<T>(string name) where T : GunController
        {
            var gun = Piece<T>(name, "Cannon");
            // One particle system for each direction, under the names the gun's children go by.
            foreach (var boom in new[] {"BoomUP", "BoomLEFT", "BoomRIGHT", "BoomDOWN"})
                Engine.CreatePrefab(boom, gun.transform).AddComponent<ParticleSystem>();
            return gun;
        }

        /// <summary>
        /// Presses on the first cell and releases on the second, as a finger on the board would.
        /// </summary>
        public static void Jump(RectPoint from, RectPoint to)
        {
            // Press and release happen in separate frames, so the input reads a press at the first
            // cell and a release at the second.
            Engine.MousePosition = GridBuilder.map[from];
            Engine.HoldKey(KeyCode.Mouse0);
            Engine.Frame();
            Engine.MousePosition = GridBuilder.map[to];
            Engine.ReleaseKey(KeyCode.Mouse0);
            Engine.Frame();
        }

        /// <summary>
        /// The board from the top row down, one code a cell, the legal moves, and Win.
        /// </summary>
        public static string Render()
        {
            var sb = new StringBuilder();
            var grid = GridBuilder.grid;
            // Rows print from the top down: with a height of 3, the order is y = 2, 1, 0.
            for (var y = grid.Height - 1; y >= 0; y--)
                sb.AppendLine(string.Join(" ", Enumerable.Range(0, grid.Width).Select(x => Code(new RectPoint(x, y)))));
            var input = Singleton<InputController>.Instance;
            // Sorting the move strings keeps the order the same from run to run.
            var moves = input.GetPossibleMoves().Select(m => m.point1.X + " " + m.point1.Y + " > " + m.point2.X + " " + m.point2.Y).OrderBy(m => m);
            sb.AppendLine("Moves: " + string.Join(", ", moves));
            if (input.IsWin()) sb.AppendLine("Win");
            // Only the first entity on the hint overlay layer is printed.
            var hint = SimpleSingleton<EntitiesController>.Instance.GetByLayer(MapLayer.HintOverlay).FirstOrDefault();
            if (hint != null) sb.AppendLine("Hint: " + hint.point.X + " " + hint.point.Y);
            return sb.ToString();
        }

        private static string Code(RectPoint point)
        {
            var mapEntity = SimpleSingleton<EntitiesController>.Instance.GetByPoint(point);
            if (mapEntity == null) return "..";
            // The angle picks a character in steps of 90: 0 gives '<', 90 gives 'v', 180 gives
            // '>', 270 gives '^', and 450 wraps to 'v'.
            var facing = "<v>^"[(int)(mapEntity.GetAngle() / 90) % 4];
            // The first matching case wins, so DoubleCatController and FixedCatController are
            // tested before CatController, and HeavyGunController before GunController.
            switch (mapEntity)
            {
                // A lowercase code marks a double cat whose hat is taken.
                case DoubleCatController doubleCat: return doubleCat.IsHatTaken() ? "dc" : "DC";
                case FixedCatController _: return "FC";
                case CatController _: return "SC";
                case HeavyGunController _: return "H" + facing;
                case GunController _: return "G" + facing;
                case SimpleArrowController _: return "A" + facing;
                case ArrowController _: return "a" + facing;
                // solutionVariant counts from zero, so variant 0 prints as F1.
                case FinishController _: return "F" + (Settings.Instance.solutionVariant + 1);
                default: return "hh";
            }
        }
    }
}
