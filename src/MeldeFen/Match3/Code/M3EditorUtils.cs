using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Common.Utils;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.M3EditorUI;
using MeldeFen.Match3.Code.Mechanic;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Code.Utils;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code
{
    /// <summary>
    /// Loads a puzzle onto the board and holds the editor's selection.
    /// </summary>
    public class M3EditorUtils
    {
        public readonly M3Core Core;

        public CellController CurrentCell;

        public readonly CommandManager Commands = new CommandManager();

        /// <summary>
        /// The toolbar item in hand: a token class, a token or cell mechanic key, or one of the
        /// edits RemoveToken, RemoveCell, ToggleCell and RemoveCellMechanics; null for none.
        /// </summary>
        public string Tool;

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
            var puzzle = FileUtils_M3Core.LoadAndDeserialize<NewPuzzleJson>(PuzzlePath(name));
            if (puzzle == null)
            {
                UnityEngine.Debug.LogError("No puzzle " + PuzzlePath(name));
                return;
            }
            Build(puzzle, name);
        }

        /// <summary>
        /// Builds the board from a puzzle read elsewhere, such as a level that ships with the game.
        /// </summary>
        public void LoadPuzzle(NewPuzzleJson puzzle, string name)
        {
            Build(puzzle, name);
        }

        private string PuzzlePath(string name)
        {
            var folder = Core.StandaloneSettings == null ? null : Core.StandaloneSettings.PuzzlesPersistentDataPath;
            return string.IsNullOrEmpty(folder) ? name + ".json" : folder + "/" + name + ".json";
        }

        /// <summary>
        /// Writes the board back as its puzzle file: each cell's and token's ToJson, the goals,
        /// the moves, the colours and the level's mechanics.
        /// </summary>
        public void SavePuzzle()
        {
            FileUtils_M3Core.SafeWriteToFile(ToPuzzleJson(), PuzzlePath(Core.puzzleName));
            Commands.Clear();
        }

        public NewPuzzleJson ToPuzzleJson()
        {
            var puzzle = new NewPuzzleJson
            {
                width = Core.width, height = Core.height, steps = Core.maxSteps, colors = Core.colors,
                mechanics = new Dictionary<string, JsonMechanic>(Core.Mechanics)
            };
            for (var x = 0; x < Core.Puzzle.width; x++)
            for (var y = 0; y < Core.Puzzle.height; y++)
            {
                if (!Core.Cells.ContainsKey(new RectPoint(x, y))) puzzle.emptyCells.Add(new NewJsonCell {x = x, y = y});
            }
            puzzle.cells.AddRange(Core.Cells.Values.Select(c => c.ToJson()));
            puzzle.tokens.AddRange(Core.tokens.Values.Select(t => t.ToJson()));
            // A goal keeps the args that the file gave it, such as the line mode's enemies.
            puzzle.targets.AddRange(Core.targets.Select(t => new PuzzleTarget {type = t.Type, amount = t.amount, tokenColor = t.tokenColor,
                argsList = Core.Puzzle.targets.Where(p => p.type == t.Type && p.tokenColor == t.tokenColor).SelectMany(p => p.argsList).ToList()}));
            return puzzle;
        }

        /// <summary>
        /// Builds the board again at its new size, keeping what stands inside it.
        /// </summary>
        public void Rebuild()
        {
            var puzzle = ToPuzzleJson();
            puzzle.cells.RemoveAll(c => c.x >= Core.width || c.y >= Core.height);
            puzzle.tokens.RemoveAll(t => t.x >= Core.width || t.y >= Core.height);
            Build(puzzle, Core.puzzleName);
        }

        private void Build(NewPuzzleJson puzzle, string name)
        {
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
            Core.UIController.OnLoad();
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

        /// <summary>
        /// The token gives way to an empty one, so the cell stays without a piece and nothing falls
        /// into it.
        /// </summary>
        public void RemoveTokenByPoint(RectPoint p)
        {
            Core.AddByPoint(p, Singleton<M3Prefabs>.Instance.GetTokenByName("EmptyToken"));
        }

        /// <summary>
        /// Hides a shown cell with its token, or shows a hidden one with a new simple token.
        /// </summary>
        public void ToggleCell(CellController cell, RectPoint p)
        {
            if (cell.IsVisible)
            {
                Core.RemoveByPoint(p);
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

        public void SelectTool(string tool)
        {
            Tool = tool;
            ClearSelection();
        }

        /// <summary>
        /// A press on a cell in the editor: the tool in hand is used there through an undoable
        /// command; with no tool the cell becomes the current one, which the hotkeys act on.
        /// </summary>
        public void OnCellPressed(RectPoint p)
        {
            CellController cell;
            if (!Core.Cells.TryGetValue(p, out cell)) return;
            CurrentCell = cell;
            Core.OnCellSelectedInEditor();
            if (Tool == null) return;
            switch (Tool)
            {
                case "RemoveToken":
                    Commands.ExecuteCmd(new RemoveTokenCommand {_currentPoint = p});
                    break;
                case "RemoveCell":
                    Commands.ExecuteCmd(new RemoveCellCommand(cell, p));
                    break;
                case "ToggleCell":
                    Commands.ExecuteCmd(new ToggleCellCommand(cell, p));
                    break;
                case "RemoveCellMechanics":
                    Commands.ExecuteCmd(new RemoveCellMechanicsCommand(cell, p));
                    break;
                default:
                    var args = new JsonArgs();
                    if (cell.GetMechanic(Tool) != null)
                    {
                        args.mechArgs[Tool] = new Dictionary<string, int> {{"level", 1}};
                        if (cell.GetMechanic(Tool) is TeleportCellIntMechanic) args.mechArgs[Tool]["teleportNumber"] = 1;
                        Commands.ExecuteCmd(new InsertCellCommand(p, new NewJsonCell {x = p.X, y = p.Y, args = args}));
                        break;
                    }
                    var isTokenClass = Singleton<M3Prefabs>.Instance.GetTokenByName(Tool) != null;
                    if (Tool == "Dirt") args.mechArgs[Tool] = new Dictionary<string, int> {{"level", 1}};
                    else if (!isTokenClass) args.ints[Tool + "Level"] = 1;
                    Commands.ExecuteCmd(new InsertTokenCommand
                    {
                        _lastJsonToken = new JsonToken {x = p.X, y = p.Y, name = isTokenClass ? Tool : "EmptyToken", args = args},
                        _currentPoint = p
                    });
                    break;
            }
        }

        /// <summary>
        /// The editor's keys, read each frame. With a list item selected, = and - change its value.
        /// On the current cell: Delete removes its token, C and Shift+C change its colour, the
        /// arrows raise the divider on that side (lower it with Shift), and for the mechanic of the
        /// tool in hand T toggles (ShiftToggle with Shift), R rotates, Page Up and Page Down page,
        /// and = and - step it with Shift or Ctrl. Shift with the mouse wheel goes to whatever
        /// listens to M3Core.MouseScrollEvent.
        /// </summary>
        public void Update()
        {
            var shift = M3Core.IsShiftPressed();
            var ctrl = Input.GetKey(KeyCode.LeftControl);
            var step = Input.GetKeyDown(KeyCode.Equals) ? 1 : Input.GetKeyDown(KeyCode.Minus) ? -1 : 0;
            var wheel = Input.GetAxis("Mouse ScrollWheel");
            if (wheel != 0 && shift)
            {
                Core.OnMouseScroll(wheel > 0 ? 1 : -1);
            }
            var selected = Singleton<M3UIController>.Instance.SelectedUIItem;
            if (selected != null)
            {
                if (step != 0) selected.ChangeValue(step);
                return;
            }
            if (CurrentCell == null) return;
            var p = CurrentCell.Point;
            if (Input.GetKeyDown(KeyCode.Delete)) Commands.ExecuteCmd(new RemoveTokenCommand {_currentPoint = p});
            if (Input.GetKeyDown(KeyCode.C)) Commands.ExecuteCmd(new ChangeTokenColorCommand(p, shift ? -1 : 1));
            var arrows = new[] {KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.LeftArrow};
            for (var i = 0; i < arrows.Length; i++)
            {
                if (Input.GetKeyDown(arrows[i]))
                    Commands.ExecuteCmd(new ChangeDividerLevelCommand(p, p + CellController.BorderDirections[i], shift ? -1 : 1));
            }
            var token = CurrentCell.Token;
            var mechanic = (CurrentCell.GetMechanic(Tool ?? "") ?? (token == null ? null : token.GetMechanic(Tool ?? ""))) as AbstractMechanic;
            if (mechanic == null) return;
            if (Input.GetKeyDown(KeyCode.T))
            {
                if (shift) mechanic.ShiftToggle();
                else ((IMechanic)mechanic).Toggle();
            }
            if (Input.GetKeyDown(KeyCode.R)) ((IMechanic)mechanic).Rotate();
            if (Input.GetKeyDown(KeyCode.PageUp)) mechanic.OnPageUp();
            if (Input.GetKeyDown(KeyCode.PageDown)) mechanic.OnPageDown();
            if (step > 0 && shift) mechanic.OnShiftPlus();
            if (step < 0 && shift) mechanic.OnShiftMinus();
            if (step > 0 && ctrl) mechanic.OnCtrlPlus();
            if (step < 0 && ctrl) mechanic.OnCtrlMinus();
            if (step != 0 && (shift || ctrl)) OnChange();
        }

        public void OnChange()
        {
            Core.UIController.OnChange();
        }
    }
}
