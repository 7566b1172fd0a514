using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Control;
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Localization;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Mock;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Puzzle;
using MeldeFen.Match3.Code.Standalone;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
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
    public TargetWrappedItems UITargets;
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

    public readonly HashSet<AbstractToken> GoingToPopAttempt = new HashSet<AbstractToken>();

    public event Action<AbstractToken> ColorTokenPoppedEvent;
    public event Action CellSelectedInEditor;

    private string[] _boosters = new string[0];

    /// <summary>
    /// What one pop hits and how: the token that set it off, the tokens it takes and the kind of
    /// hit.
    /// </summary>
    public class PopContext
    {
        public AbstractToken host;
        public HashSet<AbstractToken> tokens = new HashSet<AbstractToken>();
        public bool affectNeighbours = true;
        public bool byTractor;
        public bool isDoubleRainbow;
    }

    public int side
    {
        get { return Control.Side; }
    }

    public void Init(string[] boosters)
    {
        _boosters = boosters ?? new string[0];
    }

    public void InitMouseHandlers(tk2dUIItem boardUIItem)
    {
        _boardUIItem = boardUIItem;
    }

    private tk2dUIItem _boardUIItem;

    /// <summary>
    /// Builds the board map: grid point (0,0) is the bottom-left cell and the board is centred on
    /// this object.
    /// </summary>
    public void InitMap()
    {
        var grid = RectGrid<CellController>.Rectangle(width, height);
        map = new RectMap(new Vector2(side, side)).WithWindow(new Rect(0, 0, 0, 0)).AlignMiddleCenter(grid).To3DXY();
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

    public AbstractToken AddByPoint(RectPoint p, AbstractToken prefab, TokenColor? color = null, JsonArgs args = null)
    {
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
        token.OnRemovedFromModel();
    }

    public void RemoveByPoint(RectPoint p)
    {
        AbstractToken token;
        if (!tokens.TryGetValue(p, out token)) return;
        RemoveTokenFromModel(p);
        DespawnToken(token);
    }

    private void DespawnToken(AbstractToken token)
    {
        token.Clear();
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

    public int GetColorWeight(TokenColor color)
    {
        return 1;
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
        PuzzleValues = new PuzzleValues();
        if (UIController != null)
        {
            UIController.Clear();
        }
    }
}
