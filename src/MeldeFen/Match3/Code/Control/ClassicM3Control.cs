using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Shuffle;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Control
{
    /// <summary>
    /// The classic match-3 rules: swap two neighbours, pop lines of three or more of a colour.
    /// </summary>
    public class ClassicM3Control : IControl
    {
        protected readonly M3Core Core;

        public ClassicM3Control(M3Core core)
        {
            Core = core;
        }

        public string FolderName
        {
            get { return "Classic"; }
        }

        public string NodesFolder
        {
            get { return "Mechanics/" + FolderName; }
        }

        public int Side
        {
            get { return 80; }
        }

        public IEnumerable<KeyValuePair<string, Func<AbstractToken>>> TokenMakers
        {
            get
            {
                return Singleton<M3Prefabs>.Instance.Prefabs
                    .Select(p => p.GetComponent<AbstractToken>())
                    .Where(t => t != null)
                    .Select(t => new KeyValuePair<string, Func<AbstractToken>>(t.GetType().Name, () => t));
            }
        }

        /// <summary>
        /// The sprite of each colour from Red on, so colour 1 is at index 0.
        /// </summary>
        public int[] GetSpriteIds(tk2dBaseSprite sprite)
        {
            return Enum.GetValues(typeof(TokenColor)).Cast<TokenColor>()
                .Where(c => c >= TokenColor.Red && c <= TokenColor.Orange)
                .Select(c => sprite.Collection.GetSpriteIdByName(c.ToString())).ToArray();
        }

        public string[] GetTileNames()
        {
            return new[] {"Tile1", "Tile2"};
        }

        /// <summary>
        /// A new board starts with no match and a move to make: lines are broken by recolouring,
        /// sparing the colours that the puzzle file gives when keepFixedColors is set, and a board
        /// with no move is shuffled in place.
        /// </summary>
        public virtual void OnPuzzleLoaded()
        {
            RemoveMatchesBy3(Core.loadColors);
            if (!IsGoodBoard())
            {
                Core.Shuffle(SilentShuffleController.Instance);
            }
            SetUpWaitingForShake();
        }

        public void RemoveMatchesBy3(bool keepFixedColors = false)
        {
            for (var attempt = 0; attempt < 100; attempt++)
            {
                var recoloured = false;
                foreach (var group in Core.Scanner.FindMatches())
                {
                    var token = group.OfType<AbstractColorToken>().FirstOrDefault(t => !keepFixedColors || !HasColorInFile(t));
                    if (token == null) continue;
                    token.Color = AbstractColorToken.RandomColor();
                    recoloured = true;
                }
                if (!recoloured) return;
            }
        }

        private bool HasColorInFile(AbstractToken token)
        {
            return Core.Puzzle != null && Core.Puzzle.tokens.Any(t => t.x == token.Point.X && t.y == token.Point.Y);
        }

        public bool IsGoodBoard()
        {
            return Core.Scanner.FindMatches().Count == 0 && Core.Scanner.ScanFor2() != null;
        }

        public void EnsureMoveAvailable()
        {
            if (Core.Scanner.ScanFor2() == null)
            {
                Core.Shuffle(FxShuffleController.Instance);
            }
        }

        /// <summary>
        /// Runs once a frame: waits while anything moves, lets tokens fall, pops the matches,
        /// runs the queued activations, and tells the board when it is still.
        /// </summary>
        public virtual void OnFixedUpdate()
        {
            if (Core.IsBusy || Core.Gravity.Update()) return;
            Update_Pop();
            if (Core.IsBusy || Core.ActivateReadyTokens()) return;
            Core.OnBoardStill();
            if (_hintTime < Time.time && !Core.disableWaitingForShake)
            {
                ShowHint();
            }
        }

        /// <summary>
        /// Pops every group of three or more in a line. A group of four or more leaves a bomb on
        /// the swapped cell if the group holds it, else on its first token.
        /// </summary>
        public void Update_Pop()
        {
            Core.GoingToPopAttempt.Clear();
            foreach (var group in Core.Scanner.FindMatches())
            {
                var host = group.FirstOrDefault(t => Core.LastSwap.Contains(t.Point)) ?? group[0];
                var bomb = IsCreatesBomb(group, host);
                var bombPoint = host.Point;
                var context = new M3Core.PopContext {host = host, tokens = Core.Lock(new HashSet<AbstractToken>(group))};
                context.points.AddRange(group.Select(t => t.Point));
                Core.PopTokens(context);
                if (bomb)
                {
                    Core.RemoveTokenFromModel(bombPoint);
                    CreateBomb(group, host, new List<AbstractToken>());
                }
            }
        }

        public virtual bool IsCreatesBomb(List<AbstractToken> list, AbstractToken host)
        {
            return list.Count >= 4;
        }

        /// <summary>
        /// BombMatch4 to BombMatch7 by the size of the group, on the host's cell.
        /// </summary>
        public virtual AbstractBomb CreateBomb(List<AbstractToken> list, AbstractToken host, List<AbstractToken> collateralBombs)
        {
            var node = AbstractMechanicNode<ClassicM3MechanicNode>.Instance;
            var prefabs = new[] {node.BombMatch4, node.BombMatch5, node.BombMatch6, node.BombMatch7};
            var prefab = prefabs[Mathf.Clamp(list.Count - 4, 0, prefabs.Length - 1)];
            var bomb = (AbstractBomb)Core.AddByPoint(host.Point, prefab);
            bomb.ShowAppearanceTween();
            return bomb;
        }

        public float GetDelayToToken(AbstractToken t1, AbstractToken t2, M3Core.PopContext ctx)
        {
            return t1.GetDelayToToken(t2, ctx);
        }

        public AbstractToken FindActiveBomb()
        {
            return Core.tokens.Values.FirstOrDefault(t => t.IsBomb && t.IsInteractiveAndFree);
        }

        /// <summary>
        /// A bomb tapped twice goes off as a move.
        /// </summary>
        public void ActivateBombByDoubleClick(RectPoint point)
        {
            AbstractToken bomb;
            if (!Core.tokens.TryGetValue(point, out bomb) || !bomb.IsBomb || !bomb.IsInteractiveAndFree) return;
            if (Core.IsBusy || Core.PuzzleValues.IsCompleteOrFailed || Core.steps >= Core.maxSteps) return;
            Core.StartMove("bomb");
            Core.PopTokens(new M3Core.PopContext {host = bomb, tokens = Core.Lock(new HashSet<AbstractToken> {bomb})});
        }

        public void ClearBombsOnWin()
        {
            var bombs = new HashSet<AbstractToken>(Core.tokens.Values.Where(t => t.IsBomb && t.IsInteractiveAndFree));
            if (bombs.Count > 0)
            {
                Core.PopTokens(new M3Core.PopContext {tokens = Core.Lock(bombs)});
            }
            else
            {
                Core.PuzzleValues.AllBombsCleared = true;
            }
        }

        /// <summary>
        /// A press selects the token under the finger. Releasing on a neighbour swaps the two,
        /// releasing further away swaps toward it along the longer axis, a tap while the pickaxe
        /// is chosen pops that cell, and two taps on one cell within half a second fire the bomb
        /// there. With the editor's helpers shown, a tap is
        /// also a press on the cell in the editor.
        /// </summary>
        public virtual void OnDown(RectPoint point, Vector3 position)
        {
            if (Core.IsBusy) return;
            foreach (var listener in Core.OnDownListeners.ToList())
            {
                listener();
            }
            _down = point;
            OnTokenSelected(point, true);
        }

        public virtual void OnUp(RectPoint point, Vector3 position)
        {
            if (!_down.HasValue) return;
            var from = _down.Value;
            _down = null;
            OnTokenSelected(from, false);
            if (point == from)
            {
                if (Core.UIController.IsPopViewOpen)
                {
                    if (Core.tokens.ContainsKey(point)) PopByPickaxe(point);
                    return;
                }
                if (Core.TechUtils is EditorUITechUtils)
                {
                    Core.EditorUtils.OnCellPressed(point);
                }
                if (_lastTap == point && Time.time - _lastTapTime < 0.5f)
                {
                    _lastTap = null;
                    ActivateBombByDoubleClick(point);
                    return;
                }
                _lastTap = point;
                _lastTapTime = Time.time;
                return;
            }
            var d = point - from;
            var step = Mathf.Abs(d.X) >= Mathf.Abs(d.Y) ? new RectPoint(Math.Sign(d.X), 0) : new RectPoint(0, Math.Sign(d.Y));
            StopHintAnimation();
            Core.SwapTokens(new List<RectPoint> {from, from + step});
            SetUpWaitingForShake();
        }

        /// <summary>
        /// The pickaxe pops the token of the cell, as a pop of its own and not a move.
        /// </summary>
        private void PopByPickaxe(RectPoint point)
        {
            Core.UIController.PopByPickaxe(point, () =>
            {
                var context = new M3Core.PopContext {byPickaxe = true, tokens = Core.Lock(new HashSet<AbstractToken> {Core.tokens[point]})};
                context.points.Add(point);
                Core.PopTokens(context);
                Core.UIController.OnPopComplete();
            });
        }

        public virtual void OnDrag(RectPoint point)
        {
        }

        public void OnTokenSelected(RectPoint point, bool value)
        {
            AbstractToken token;
            if (Core.tokens.TryGetValue(point, out token))
            {
                token.IsSelected = value;
            }
        }

        /// <summary>
        /// A player who makes no move for five seconds is shown one by a shake of its tokens.
        /// </summary>
        public void SetUpWaitingForShake()
        {
            _hintTime = Time.time + 5f;
        }

        public void StopWaitingForHint()
        {
            _hintTime = float.MaxValue;
        }

        public void StopHintAnimation()
        {
            if (_hint != null) _hint.Kill(true);
            _hint = null;
        }

        private void ShowHint()
        {
            StopWaitingForHint();
            var swap = Core.Scanner.ScanFor2();
            if (swap == null) return;
            var shaking = new List<AbstractToken>();
            _hint = Core.tokens[swap.one].Shake(shaking);
            _hint.Join(Core.tokens[swap.one + swap.direction].Shake(shaking));
        }

        public virtual void Clear()
        {
            StopHintAnimation();
            _down = null;
            _lastTap = null;
        }

        public void ResetCheck()
        {
            SetUpWaitingForShake();
        }

        public void AddMockupUIItems() { }
        public bool CanAffectOnPop(RectPoint point, RectPoint direction) { return true; }
        public void OnLoadUIMockup() { }
        public void UpdateRainbowView() { }
        public NewPuzzleJson CreateEmptyPuzzle() { return new NewPuzzleJson(); }
        /// <summary>
        /// Auto-play: one move chosen for the player.
        /// </summary>
        public void NextMove()
        {
            AutoPlayUtils.NextMoveImpl();
        }

        protected RectPoint? _down;
        private RectPoint? _lastTap;
        private float _lastTapTime;
        private float _hintTime = float.MaxValue;
        private Sequence _hint;
    }
}
