using System.Linq;
using Assets.MeldeFen.Common.Utils;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Code.Utils;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code
{
    /// <summary>
    /// Loads a puzzle onto the board and holds the editor's selection.
    /// </summary>
    public class M3EditorUtils
    {
        public readonly M3Core Core;

        public CellController CurrentCell;

        public M3EditorUtils(M3Core core)
        {
            Core = core;
        }

        /// <summary>
        /// Reads NAME.json from the puzzle folder that the standalone settings name, under the
        /// persistent data path, and builds the board from it: holes get no cell, hidden cells are
        /// kept but not shown, and every shown cell that the file gives no token gets a simple
        /// token of a random colour.
        /// </summary>
        public void LoadPuzzle(string name)
        {
            var folder = Core.StandaloneSettings == null ? null : Core.StandaloneSettings.PuzzlesPersistentDataPath;
            var path = string.IsNullOrEmpty(folder) ? name + ".json" : folder + "/" + name + ".json";
            var puzzle = FileUtils_M3Core.LoadAndDeserialize<NewPuzzleJson>(path);
            if (puzzle == null)
            {
                UnityEngine.Debug.LogError("No puzzle " + path);
                return;
            }
            Core.Clear();
            Core.Puzzle = puzzle;
            Core.puzzleName = name;
            Core.width = puzzle.width;
            Core.height = puzzle.height;
            Core.colors = puzzle.colors;
            Core.maxSteps = puzzle.steps;
            Core.targets = puzzle.targets.Select(t => new PuzzleTargetInst {type = t.type, amount = t.amount, tokenColor = t.tokenColor}).ToList();
            foreach (var mechanic in puzzle.mechanics)
            {
                Core.AddJsonMechanic(mechanic.Key, mechanic.Value);
            }
            Core.InitMap();

            for (var x = 0; x < puzzle.width; x++)
            for (var y = 0; y < puzzle.height; y++)
            {
                if (!puzzle.emptyCells.Any(c => c.x == x && c.y == y))
                {
                    Core.AddCell(new RectPoint(x, y));
                }
            }
            foreach (var cell in puzzle.cells.Where(c => c != null))
            {
                Core.Cells[new RectPoint(cell.x, cell.y)].LoadArgs(cell.args);
            }
            Core.TreasureController.UpdateAll();
            Core.TeleportController.UpdateTeleports();
            foreach (var token in puzzle.tokens)
            {
                Core.AddByPoint(new RectPoint(token.x, token.y), Singleton<M3Prefabs>.Instance.GetTokenByName(token.name), token.GetColorObj(), token.args);
            }
            var simpleToken = Singleton<M3Prefabs>.Instance.GetTokenByName("SimpleToken");
            foreach (var cell in Core.Cells.Values.Where(c => c.IsVisible && c.Token == null).ToList())
            {
                Core.AddByPoint(cell.Point, simpleToken);
            }
            Core.UpdateCells();
            Core.Control.OnPuzzleLoaded();
            Core.UIController.SetLevelText(name);
            Core.UIController.SetSteps(0, Core.maxSteps);
            Core.UpdateTargetsView();
        }

        /// <summary>
        /// Keeps the goal of this type in step with the board. Goal tokens set its amount: a
        /// missing goal is added unless add is false, its amount follows their count unless count
        /// is false, and a goal with none left is dropped unless remove is false. Goal layers of
        /// cells, which spread as the level is played, set its progress to the cells they cover.
        /// </summary>
        public static void UpdateTarget(PuzzleTargetType type, bool? add = null, bool? count = null, bool? remove = null)
        {
            var core = Singleton<M3Core>.Instance;
            var covered = core.Cells.Values.Count(c => c.IsCollectable(type));
            if (covered > 0)
            {
                core.PuzzleValues.IncTarget(type, TokenColor.All, covered - core.PuzzleValues.GetValue(type));
                return;
            }
            var n = core.tokens.Values.Count(t => t.IsCollectable(type));
            var target = core.targets.FirstOrDefault(t => t.Type == type);
            if (target == null && n > 0 && add != false)
            {
                core.targets.Add(new PuzzleTargetInst {type = type, amount = n, tokenColor = TokenColor.All});
            }
            else if (target != null && n > 0 && count != false)
            {
                target.amount = n;
            }
            else if (target != null && n == 0 && remove != false)
            {
                core.targets.Remove(target);
            }
            core.UpdateTargetsView();
        }

        public AbstractToken GetTokenByPoint(RectPoint p)
        {
            AbstractToken token;
            Core.tokens.TryGetValue(p, out token);
            return token;
        }

        public void RemoveTokenByPoint(RectPoint p)
        {
            Core.RemoveByPoint(p);
        }

        /// <summary>
        /// Hides a shown cell with its token, or shows a hidden one with a new simple token.
        /// </summary>
        public void ToggleCell(CellController cell, RectPoint p)
        {
            if (cell.IsVisible)
            {
                RemoveTokenByPoint(p);
                cell.IsVisible = false;
            }
            else
            {
                cell.IsVisible = true;
                Core.AddByPoint(p, Singleton<M3Prefabs>.Instance.GetTokenByName("SimpleToken"));
            }
            cell.UpdateTargetOnToggle();
            Core.UpdateCells();
        }

        public void RemoveCell(CellController cell, RectPoint p)
        {
            if (cell.IsVisible)
            {
                ToggleCell(cell, p);
            }
        }

        public void ChangeColor(AbstractToken token, int shift)
        {
            var colorToken = token as AbstractColorToken;
            if (colorToken == null) return;
            colorToken.Color = colorToken.Color.ShiftColorBy(shift);
            OnChange();
        }

        public void ClearSelection()
        {
            CurrentCell = null;
        }

        public void OnChange()
        {
            Core.UIController.OnChange();
        }
    }
}
