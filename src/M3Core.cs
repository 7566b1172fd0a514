using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Control;
using MeldeFen.Match3.Code.Core;
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Localization;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Mock;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Puzzle;
using MeldeFen.Match3.Code.Shuffle;
using MeldeFen.Match3.Code.Standalone;
using MeldeFen.Match3.Code.Teleporter;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;
using ILogger = MeldeFen.Match3.Code.Standalone.ILogger;

/// <summary>
/// The board: its services, cells, tokens, targets and the level's mechanics.
/// </summary>
public class M3Core : Singleton<M3Core>
{
    public IPool Pool;
    public ILogger Logger;
    public IControl Control;
    public Transform Transform;
    public IM3UIController UIController;
    public AbstractTargetWrappedItems UITargets;
    public ILocalizationProvider LocalizationProvider;
    public M3SoundController SoundController;
    public M3EditorUtils EditorUtils;
    public M3Gravity Gravity;
    public M3Scanner Scanner;
    public IUtils TechUtils = new NotEditorUITechUtils();
    public StandaloneSettings StandaloneSettings;

    public string puzzleName;
    public bool loadColors;
    public bool showLocks;

    public int width;
    public int height;
    public int colors;
    public int maxSteps;
    public float simulationDurationPerCell = 0.187f;
    public IMap3D<RectPoint> map;

    public NewPuzzleJson Puzzle;
    public PuzzleValues PuzzleValues = new PuzzleValues();
    public List<PuzzleTargetInst> targets = new List<PuzzleTargetInst>();
    public readonly Dictionary<RectPoint, CellController> Cells = new Dictionary<RectPoint, CellController>();
    public readonly Dictionary<RectPoint, AbstractToken> tokens = new Dictionary<RectPoint, AbstractToken>();
    public Dictionary<string, JsonMechanic> Mechanics = new Dictionary<string, JsonMechanic>();
    public readonly Dictionary<string, int> Collectables = new Dictionary<string, int>();

    public int steps;
    public int EggCounter;
    public bool autoPlay;
    public bool hideFloadingText;
    public bool disableWaitingForShake;

    public bool allowChecks = true;
    public List<RectPoint> AllowedPoints = new List<RectPoint>();
    public List<Action<RectPoint, RectPoint>> OnSwapListeners = new List<Action<RectPoint, RectPoint>>();
    public List<Action> OnDownListeners = new List<Action>();

    public readonly HashSet<AbstractToken> GoingToPopAttempt = new HashSet<AbstractToken>();
    public readonly HashSet<IActivatableMechanic> ReadyToActivateTokens = new HashSet<IActivatableMechanic>();
    public event Action<string> MoveCompletedEvent;
    public event Action<string, AbstractToken> TopTokenAddedEvent;
    public event Action<int, SomeState> MouseScrollEvent;

    public TreasureController TreasureController;
    public HoneyController HoneyController;
    public TeleportController TeleportController;

    /// <summary>
    /// The points of the last swap; a bomb made by the match it lines up stands on one of them.
    /// </summary>
    public readonly List<RectPoint> LastSwap = new List<RectPoint>();

    private string _move;
    private bool _endChecksPending = true;
    private int _runningPops;

    public event Action<AbstractToken> ColorTokenPoppedEvent;
    public event Action CellSelectedInEditor;
    public event Action ChangedNumbersOfColorsInEditor;

    private string[] _boosters = new string[0];

    /// <summary>
    /// What one pop hits and how: the token that set it off, the tokens it takes and the kind of
    /// hit.
    /// </summary>
    public class PopContext
    {
        public AbstractToken host;
        public OrderedSet<RectPoint> points = new OrderedSet<RectPoint>();
        public HashSet<AbstractToken> tokens = new HashSet<AbstractToken>();
        public bool affectNeighbours = true;
        public bool byTractor;
        public bool isDoubleRainbow;
        public bool bySmartRocket;
        public bool byPickaxe;
        public AbstractToken smartRocket;
        public TokenColor Color = TokenColor.None;

        /// <summary>
        /// The colour the pop is of: the one given to it (a rainbow's), else its host's.
        /// </summary>
        public TokenColor GetColor()
        {
            return Color != TokenColor.None || host == null ? Color : host.Color;
        }

        public bool IsHostBomb()
        {
            return host != null && host.IsNormalBomb;
        }
    }

    /// <summary>
    /// Whether one editor input was already used, so that later handlers skip it.
    /// </summary>
    public class SomeState
    {
        public bool isDone;
    }

    public static bool IsShiftPressed()
    {
        return Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
    }

    public int side
    {
        get { return Control.Side; }
    }

    public int Side
    {
        get { return side; }
    }

    public string GetLevelLabel()
    {
        return puzzleName;
    }

    /// <summary>
    /// Where moves that a token adds fly to: the moves counter.
    /// </summary>
    public Vector3 GetStepsTarget()
    {
        return UIController.GetStepsTarget().position;
    }

    /// <summary>
    /// Puts the booster that the key names (CellMechanicNode's boosters) on a free cell.
    /// </summary>
    public void AddBooster(string key)
    {
        var prefab = AbstractMechanicNode<CellMechanicNode>.Instance.GetBoosterByKey(key);
        if (prefab != null) PutOnFreeCell(prefab.GetComponent<AbstractToken>());
    }

    /// <summary>
    /// Puts a token of the class that the name gives on a free cell.
    /// </summary>
    public void AddBoosterByName(string tokenName)
    {
        PutOnFreeCell(Singleton<M3Prefabs>.Instance.GetTokenByName(tokenName));
    }

    /// <summary>
    /// The booster takes the place of a random free colour token.
    /// </summary>
    private void PutOnFreeCell(AbstractToken prefab)
    {
        var free = tokens.Values.Where(t => t is AbstractColorToken && t.IsInteractiveAndFree).ToList();
        if (prefab == null || free.Count == 0) return;
        var point = free.RandomItem().Point;
        RemoveByPoint(point);
        AddByPoint(point, prefab).ShowAppearanceTween();
    }

    /// <summary>
    /// The boosters chosen before the level go on the board once it is loaded.
    /// </summary>
    public void AddInitialBoosters()
    {
        foreach (var key in _boosters)
        {
            AddBooster(key);
        }
    }

    /// <summary>
    /// What a starter hands the board before it loads a puzzle: the boosters chosen, the board's
    /// input, the UI with its goal list and the sound; the board's own services come with them.
    /// The starter then sets the Control.
    /// </summary>
    public void Wire(string[] boosters, tk2dUIItem boardUIItem, IM3UIController uiController, AbstractTargetWrappedItems uiTargets, M3SoundController soundController)
    {
        Application.targetFrameRate = 60;
        DOTween.Init(true, false, LogBehaviour.Default);
        // Preallocates tween slots (750 tweeners, 312 sequences) so board animations avoid growing
        // the pool at runtime.
        DOTween.SetTweensCapacity(750, 312);
        Init(boosters);
        Logger = new NullLogger();
        InitMouseHandlers(boardUIItem);
        Pool = new Prime31Pool();
        Transform = transform;
        UIController = uiController;
        UITargets = uiTargets;
        LocalizationProvider = new Assets.Scripts.View.BlackiesLocalizationProvider();
        SoundController = soundController;
        EditorUtils = new M3EditorUtils(this);
        Gravity = new M3Gravity(this);
        Scanner = new M3Scanner(this);
    }

    public void Init(string[] boosters)
    {
        _boosters = boosters ?? new string[0];
        TreasureController = new TreasureController(this);
        HoneyController = new HoneyController(this);
        TeleportController = new TeleportController(this);
    }

    public void OnMouseScroll(int delta)
    {
        if (MouseScrollEvent != null) MouseScrollEvent(delta, new SomeState());
    }

    public void OnChangedNumbersOfColorsInEditor()
    {
        if (ChangedNumbersOfColorsInEditor != null) ChangedNumbersOfColorsInEditor();
    }

    public void OnCellSelectedInEditor()
    {
        if (CellSelectedInEditor != null) CellSelectedInEditor();
    }

    public void OnTopTokenAdded(string tokenName, AbstractToken token)
    {
        if (TopTokenAddedEvent != null) TopTokenAddedEvent(tokenName, token);
    }

    /// <summary>
    /// A press on the board goes to the control as the cell under the finger, and so does the
    /// release; in between, each other cell that the finger moves onto is a drag there.
    /// </summary>
    public void InitMouseHandlers(tk2dUIItem boardUIItem)
    {
        boardUIItem.OnDown += () =>
        {
            _dragPoint = PointUnderMouse();
            Control.OnDown(_dragPoint.Value, Input.mousePosition);
        };
        boardUIItem.OnRelease += () =>
        {
            _dragPoint = null;
            Control.OnUp(PointUnderMouse(), Input.mousePosition);
        };
    }

    private RectPoint? _dragPoint;

    private RectPoint PointUnderMouse()
    {
        var camera = Camera.main;
        var world = camera == null ? Input.mousePosition : camera.ScreenToWorldPoint(Input.mousePosition);
        return map[transform.InverseTransformPoint(world)];
    }

    private void Update()
    {
        if (_dragPoint.HasValue && PointUnderMouse() != _dragPoint.Value)
        {
            _dragPoint = PointUnderMouse();
            Control.OnDrag(_dragPoint.Value);
        }
        // After a win the board goes on until the bombs left have gone off and it is still.
        if (Control != null && map != null && !PuzzleValues.IsFailed && !PuzzleValues.AllBombsCleared)
        {
            Control.OnFixedUpdate();
        }
        if (EditorUtils != null && TechUtils is EditorUITechUtils)
        {
            EditorUtils.Update();
        }
    }

    /// <summary>
    /// True while a token moves or a pop runs; the board waits for it before it goes on.
    /// </summary>
    public bool IsBusy
    {
        get { return _runningPops > 0 || tokens.Values.Any(t => t.IsMoving); }
    }

    public HashSet<AbstractToken> Lock(HashSet<AbstractToken> set, string reason = "Lock")
    {
        foreach (var token in set)
        {
            MarkAsMoving(token, reason);
        }
        return set;
    }

    /// <summary>
    /// The tokens at these points that a blast may hit: not already moving and not immune.
    /// </summary>
    public HashSet<AbstractToken> GetBombReadyTokensByPoints(IEnumerable<RectPoint> points)
    {
        var set = new HashSet<AbstractToken>();
        foreach (var p in points)
        {
            AbstractToken token;
            if (tokens.TryGetValue(p, out token) && !token.IsMoving && !token.IsImmuneToBombs)
            {
                set.Add(token);
            }
        }
        return set;
    }

    /// <summary>
    /// Pops the context's tokens, each with its delay from the host. A bomb among them adds the
    /// tokens of its blast, and a token that can affect its neighbours lets them answer the pop.
    /// Cells that the context names without a token are hit too.
    /// </summary>
    public Sequence PopTokens(PopContext context)
    {
        var queue = new Queue<AbstractToken>(context.tokens);
        while (queue.Count > 0)
        {
            var token = queue.Dequeue();
            if (token.IsBomb && !token.IsBombLocked)
            {
                var victims = token.SelectVictims();
                context.points.AddRange(victims);
                foreach (var victim in Lock(GetBombReadyTokensByPoints(victims)))
                {
                    if (context.tokens.Add(victim)) queue.Enqueue(victim);
                }
            }
        }
        if (context.affectNeighbours)
        {
            var neighbours = new HashSet<AbstractToken>();
            foreach (var token in context.tokens.Where(t => t.CanAffectNeighbours))
            {
                foreach (var direction in AbstractToken.directions)
                {
                    AbstractToken neighbour;
                    if (tokens.TryGetValue(token.Point + direction, out neighbour) && !context.tokens.Contains(neighbour))
                    {
                        neighbour.NeighbourPop(token, neighbours);
                    }
                }
            }
            foreach (var neighbour in Lock(neighbours))
            {
                context.tokens.Add(neighbour);
            }
        }

        var sequence = DOTween.Sequence();
        foreach (var token in context.tokens)
        {
            var delay = context.host == null ? 0 : Control.GetDelayToToken(context.host, token, context);
            sequence.Insert(0, token.Pop(context, false, delay));
        }
        foreach (var p in context.points.Where(p => !tokens.ContainsKey(p) && Cells.ContainsKey(p)))
        {
            Cells[p].OnPop(context);
        }
        _runningPops++;
        sequence.OnKill(() => _runningPops--);
        return sequence;
    }

    /// <summary>
    /// Swaps two neighbouring tokens as the player's move. A swap that lines up no match and
    /// fires no bomb is swapped back and costs no move.
    /// </summary>
    public void SwapTokens(List<RectPoint> points)
    {
        var p1 = points[0];
        var p2 = points[1];
        // A lesson turns allowChecks off to let only its guided swap through.
        if (!allowChecks && !(AllowedPoints.Contains(p1) && AllowedPoints.Contains(p2))) return;
        if (IsBusy || PuzzleValues.IsCompleteOrFailed || steps >= maxSteps) return;
        AbstractToken t1, t2;
        tokens.TryGetValue(p1, out t1);
        tokens.TryGetValue(p2, out t2);
        if (t1 == null || t2 == null || p1.DistanceFrom(p2) != 1) return;
        if (!t1.IsInteractiveAndFree || !t2.IsInteractiveAndFree)
        {
            t1.CantGoShake(p2 - p1);
            return;
        }
        Lock(new HashSet<AbstractToken> {t1, t2}, "Swap");
        SwapTokensInModel(t1, t2);
        MoveTokensTo(t1, t2).OnComplete(() =>
        {
            ClearMovingMark(t1, "Swap");
            ClearMovingMark(t2, "Swap");
            var bombs = new HashSet<AbstractToken>(new[] {t1, t2}.Where(t => t.IsNormalBomb));
            var rainbow = (t1 as RainbowToken) ?? (t2 as RainbowToken);
            var other = rainbow == t1 ? t2 : t1;
            if (rainbow != null && (other.IsRainbow || RainbowToken.CanMatchWith(other)))
            {
                LastSwap.Clear();
                StartMove("swap");
                var victims = rainbow.SelectRainbowVictims(other);
                victims.Add(rainbow);
                PopTokens(new PopContext {host = rainbow, tokens = Lock(victims), Color = other.Color, isDoubleRainbow = other.IsRainbow});
                return;
            }
            if (bombs.Count == 0 && !Scanner.HasMatchAt(p1) && !Scanner.HasMatchAt(p2))
            {
                Lock(new HashSet<AbstractToken> {t1, t2}, "SwapBack");
                SwapTokensInModel(t1, t2);
                MoveTokensTo(t1, t2).OnComplete(() =>
                {
                    ClearMovingMark(t1, "SwapBack");
                    ClearMovingMark(t2, "SwapBack");
                });
                return;
            }
            LastSwap.Clear();
            LastSwap.AddRange(new[] {p2, p1});
            StartMove("swap");
            foreach (var listener in OnSwapListeners.ToList())
            {
                listener(p1, p2);
            }
            if (bombs.Count > 0)
            {
                PopTokens(new PopContext {host = bombs.First(), tokens = Lock(bombs)});
            }
        });
    }

    private Sequence MoveTokensTo(params AbstractToken[] moved)
    {
        var sequence = DOTween.Sequence();
        foreach (var token in moved)
        {
            sequence.Join(token.transform.DOLocalMove(map[token.Point], simulationDurationPerCell));
        }
        return sequence;
    }

    public void SwapTokensInModel(AbstractToken t1, AbstractToken t2)
    {
        var p1 = t1.Point;
        t1.Point = t2.Point;
        t2.Point = p1;
        tokens[t1.Point] = t1;
        tokens[t2.Point] = t2;
    }

    /// <summary>
    /// Counts a move; the move completes once the board is still again.
    /// </summary>
    public void StartMove(string source)
    {
        steps++;
        _move = source;
        _endChecksPending = true;
        UIController.SetSteps(steps, maxSteps);
    }

    /// <summary>
    /// Runs the tokens queued for activation, once each; false when none was queued.
    /// </summary>
    public bool ActivateReadyTokens()
    {
        if (ReadyToActivateTokens.Count == 0) return false;
        var ready = ReadyToActivateTokens.ToList();
        ReadyToActivateTokens.Clear();
        foreach (var token in ready)
        {
            token.Activate();
        }
        return true;
    }

    /// <summary>
    /// Called when the board is still and nothing is left to pop: ends the move in progress, then
    /// wins when every target is met or takes the out-of-moves path when no move is left.
    /// </summary>
    public void OnBoardStill()
    {
        // After a win the bombs left go off, until none is left.
        if (PuzzleValues.IsComplete)
        {
            Control.ClearBombsOnWin();
            return;
        }
        // The checks run once after each move and once after a load, not on every still frame.
        if (!_endChecksPending) return;
        if (_move != null)
        {
            var source = _move;
            _move = null;
            if (MoveCompletedEvent != null) MoveCompletedEvent(source);
            // Honey spreads once a move, from one of the honey tokens.
            var honey = tokens.Values.OfType<HoneyToken>().FirstOrDefault();
            if (honey != null) ReadyToActivateTokens.Add(honey);
            if (ReadyToActivateTokens.Count > 0) return;
        }
        _endChecksPending = false;
        if (targets.All(t => PuzzleValues.GetValue(t.Type, t.tokenColor) >= t.amount))
        {
            PuzzleValues.IsComplete = true;
            UIController.OnWin();
            Control.ClearBombsOnWin();
        }
        else if (steps >= maxSteps)
        {
            PuzzleValues.SetFailed();
            UIController.OnOutOfMoves();
        }
        else
        {
            Control.EnsureMoveAvailable();
        }
    }

    /// <summary>
    /// Moves the free colour tokens to other places of the board until it has no match and a
    /// move is left.
    /// </summary>
    public void Shuffle(IShuffleController controller)
    {
        var free = tokens.Values.Where(t => t is AbstractColorToken && t.IsInteractiveAndFree && !t.IsFixed).ToList();
        var points = free.Select(t => t.Point).ToList();
        controller.OnShuffleStart();
        for (var attempt = 0; attempt < 100; attempt++)
        {
            points.Shuffle();
            for (var i = 0; i < free.Count; i++)
            {
                free[i].Point = points[i];
                tokens[points[i]] = free[i];
            }
            if (Control.IsGoodBoard()) break;
        }
        foreach (var token in free)
        {
            controller.MoveToken(token);
        }
        controller.OnShuffleComplete();
    }

    /// <summary>
    /// Builds the board map: grid point (0,0) is the bottom-left cell and the board is centred on
    /// this object.
    /// </summary>
    public void InitMap()
    {
        var grid = RectGrid<CellController>.Rectangle(width, height);
        map = new RectMap(new Vector2(side, side)).WithWindow(new Rect(0, 0, 0, 0)).AlignMiddleCenter(grid).To3DXY();
    }

    /// <summary>
    /// The colour tokens where a piece can be put: bombs among them only with withBombs, and only
    /// the ones that stand free and unfixed with onlyFree.
    /// </summary>
    public List<AbstractToken> GetTokensForBonusPosition(bool withBombs, bool onlyFree)
    {
        return tokens.Values.Where(t => t is AbstractColorToken && (withBombs || !t.IsBomb)
            && (!onlyFree || t.IsInteractiveAndFree && !t.IsFixed)).ToList();
    }

    public AbstractToken GetInteractiveToken(RectPoint p)
    {
        AbstractToken token;
        return tokens.TryGetValue(p, out token) && token.IsInteractive ? token : null;
    }

    public AbstractToken GetNotMovingToken(RectPoint p)
    {
        AbstractToken token;
        return tokens.TryGetValue(p, out token) && !token.IsMoving ? token : null;
    }

    /// <summary>
    /// The level goes on after it ran out of moves, with more moves.
    /// </summary>
    public void AddMoves(int moves)
    {
        maxSteps += moves;
        PuzzleValues.IsFailed = false;
        UpdateStepsView();
    }

    public void UpdateStepsView()
    {
        UIController.SetSteps(steps, maxSteps);
    }

    public bool IsNoCellOrHidden(RectPoint p)
    {
        CellController cell;
        return !Cells.TryGetValue(p, out cell) || !cell.IsVisible;
    }

    public CellController AddCell(RectPoint p)
    {
        var cell = Pool.Spawn(CellMechanicNode.Instance.Cell).GetComponent<CellController>();
        cell.transform.parent = transform;
        cell.transform.localPosition = map[p];
        cell.Init(this, p);
        Cells[p] = cell;
        return cell;
    }

    /// <summary>
    /// Puts a new token from the prefab at the point, in place of the one there.
    /// </summary>
    public AbstractToken AddByPoint(RectPoint p, AbstractToken prefab, TokenColor? color = null, JsonArgs args = null, bool needBornAnimation = false)
    {
        RemoveByPoint(p);
        var token = Pool.Spawn(prefab.transform).GetComponent<AbstractToken>();
        token.transform.parent = transform;
        token.Point = p;
        token.Init(this);
        tokens[p] = token;
        token.ResetTokenPosition();
        token.InitColor(color);
        if (args != null)
        {
            token.LoadArgs(args);
        }
        token.OnAddedToModel();
        if (needBornAnimation)
        {
            token.ShowAppearanceTween();
        }
        return token;
    }

    public T AddByPoint<T>(RectPoint p) where T : AbstractToken
    {
        return (T)AddByPoint(p, Singleton<M3Prefabs>.Instance.GetTokenByName(typeof(T).Name));
    }

    /// <summary>
    /// Takes the token off the board model only; its object stays where it is.
    /// </summary>
    public void RemoveTokenFromModel(RectPoint p)
    {
        AbstractToken token;
        if (!tokens.TryGetValue(p, out token)) return;
        tokens.Remove(p);
        Gravity.TEST_MarkedForFallDown[p.X] = true;
        token.OnRemovedFromModel();
    }

    public void RemoveByPoint(RectPoint p)
    {
        AbstractToken token;
        if (!tokens.TryGetValue(p, out token)) return;
        RemoveTokenFromModel(p);
        DespawnToken(token);
    }

    /// <summary>
    /// Takes the token off the board; the model loses it only if it still stands at the point.
    /// </summary>
    public void RemoveToken(RectPoint p, AbstractToken token)
    {
        AbstractToken current;
        if (tokens.TryGetValue(p, out current) && current == token)
        {
            RemoveTokenFromModel(p);
        }
        DespawnToken(token);
    }

    /// <summary>
    /// A token goes back to the pool as it is; it is cleared when it comes out again.
    /// </summary>
    private void DespawnToken(AbstractToken token)
    {
        Pool.Despawn(token.transform);
    }

    public void MarkAsMoving(AbstractToken token, string reason = "")
    {
        token.IsMoving = true;
    }

    public void ClearMovingMark(AbstractToken token, string reason = "")
    {
        token.IsMoving = false;
    }

    public void OnColorTokenPopped(AbstractToken token)
    {
        if (ColorTokenPoppedEvent != null) ColorTokenPoppedEvent(token);
    }

    private readonly Dictionary<TokenColor, int> _colorWeights = new Dictionary<TokenColor, int>();

    /// <summary>
    /// How often new tokens come in this colour: 2, or 1 for a colour that a duplicator on the
    /// board spreads.
    /// </summary>
    public int GetColorWeight(TokenColor color)
    {
        int weight;
        return _colorWeights.TryGetValue(color, out weight) ? weight : 2;
    }

    public void UpdateColorWeights()
    {
        _colorWeights.Clear();
        foreach (var duplicator in tokens.Values.OfType<DuplicatorToken>())
        {
            _colorWeights[duplicator.DuplicatorColor] = 1;
        }
    }

    public void AddJsonMechanic(string key, JsonMechanic mechanic)
    {
        Mechanics[key] = mechanic;
    }

    public int GetMechanicValue(string mechanic, string key)
    {
        JsonMechanic m;
        int value;
        return Mechanics.TryGetValue(mechanic, out m) && m.Values.TryGetValue(key, out value) ? value : 0;
    }

    public PuzzleTargetInst GetPuzzleTargetInstByType(PuzzleTargetType type, TokenColor color)
    {
        return targets.FirstOrDefault(t => t.Type == type && (color == TokenColor.All || t.tokenColor == color));
    }

    /// <summary>
    /// Where a collected piece flies: the picture of its goal in the target list, or the board's
    /// centre when the list does not show that goal.
    /// </summary>
    public Vector3 GetFlightTarget(PuzzleTargetType type, TokenColor color = TokenColor.All)
    {
        var target = GetPuzzleTargetInstByType(type, color);
        var picture = target == null || UITargets == null ? null : UITargets.GetGOByPuzzleTargetType(target);
        return picture != null ? picture.position : transform.position;
    }

    public void UpdateTargetsView()
    {
        if (UIController != null)
        {
            UIController.SetTargetText(targets, PuzzleValues);
        }
    }

    public void UpdateCells()
    {
        foreach (var cell in Cells.Values)
        {
            cell.UpdateView();
        }
    }

    public void Clear()
    {
        foreach (var token in tokens.Values.ToList())
        {
            DespawnToken(token);
        }
        tokens.Clear();
        foreach (var cell in Cells.Values)
        {
            cell.Clear(true);
            Pool.Despawn(cell.transform);
        }
        Cells.Clear();
        Mechanics.Clear();
        targets.Clear();
        Collectables.Clear();
        GoingToPopAttempt.Clear();
        ReadyToActivateTokens.Clear();
        HoneyController.Clear();
        LastSwap.Clear();
        steps = 0;
        _move = null;
        _endChecksPending = true;
        // With no map the board is not played, so a cleared board wins nothing.
        map = null;
        PuzzleValues = new PuzzleValues();
        if (UIController != null)
        {
            UIController.Clear();
        }
    }
}
