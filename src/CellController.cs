using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Mechanic;
using MeldeFen.Match3.Code.Mechanic.Borders;
using MeldeFen.Match3.Code.Mechanic.CustomMechanic;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Grids;
using UnityEngine;

/// <summary>
/// One board cell: its point, the token standing on it, whether it is shown, and the cell
/// mechanics that the puzzle file turns on.
/// </summary>
public class CellController : MonoBehaviour
{
    public static readonly RectPoint[] BorderDirections =
    {
        RectPoint.North, RectPoint.East, RectPoint.South, RectPoint.West
    };

    public static event Action<CellController, M3Core.PopContext> OnPopEvent;
    public static event Action<CellController> CellModifiedEvent;

    public event Action UpdateForToolbarTileViewEvent;

    [NonSerialized] public M3Core m3Core;
    public readonly Dictionary<string, Transform> parts = new Dictionary<string, Transform>();

    private readonly List<IMechanic> _mechanics = new List<IMechanic>();
    private CellBordersHandler _bordersHandler;
    private bool _isVisible = true;

    public RectPoint Point { get; private set; }

    public bool IsInGameSelected { get; set; }

    public bool IsForToolbarOnly { get; set; }

    /// <summary>
    /// The neighbouring cells in the order of BorderDirections; null where there is none.
    /// </summary>
    public CellController[] MainDirectionCells
    {
        get
        {
            return BorderDirections.Select(d =>
            {
                CellController cell;
                return m3Core.Cells.TryGetValue(Point + d, out cell) ? cell : null;
            }).ToArray();
        }
    }

    public int TreasureLevel
    {
        get { return this["TreasureCell"]; }
    }

    /// <summary>
    /// Runs the action on each neighbouring cell, with the direction from that cell back to this
    /// one.
    /// </summary>
    public void DoWhenBorders(Action<CellController, RectPoint> action)
    {
        foreach (var direction in BorderDirections)
        {
            CellController cell;
            if (m3Core.Cells.TryGetValue(Point + direction, out cell))
            {
                action(cell, -direction);
            }
        }
    }

    public M3Core Core
    {
        get { return m3Core; }
    }

    public AbstractToken Token
    {
        get
        {
            AbstractToken token;
            m3Core.tokens.TryGetValue(Point, out token);
            return token;
        }
    }

    public bool IsVisible
    {
        get { return _isVisible; }
        set
        {
            _isVisible = value;
            var sprite = GetComponent<tk2dBaseSprite>();
            if (sprite != null)
            {
                sprite.gameObject.SetActive(value);
            }
        }
    }

    public void Init(M3Core core, RectPoint point)
    {
        m3Core = core;
        Point = point;
        _isVisible = true;
        _bordersHandler = new CellBordersHandler(this);
        _mechanics.Clear();
        _mechanics.Add(new TileCellIntMechanic(this));
        _mechanics.Add(new CarpetCellIntMechanic(this));
        _mechanics.Add(new PathCellIntMechanic(this));
        _mechanics.Add(new CoverCellIntMechanic(this));
        _mechanics.Add(new TreasureCellIntMechanic(this));
        _mechanics.Add(new GeneratorCellIntMechanic(this));
        _mechanics.Add(new TeleportEndCellIntMechanic(this, false));
        _mechanics.Add(new TeleportEndCellIntMechanic(this, true));
        _mechanics.Add(new TopCoverCellIntMechanic(this));
        _mechanics.Add(new ArrowCellIntMechanic(this));
        _mechanics.Add(new FixedColorCellIntMechanic(this));
        _mechanics.Add(new CellDividersMechanic(this));
    }

    public int this[string key]
    {
        get
        {
            var mechanic = GetMechanic(key) as AbstractIntMechanic;
            return mechanic == null ? 0 : mechanic.IntValue;
        }
        set { ((AbstractIntMechanic)GetMechanic(key)).IntValue = value; }
    }

    /// <summary>
    /// True when a mechanic of this cell counts toward a goal of this type and is on.
    /// </summary>
    public bool IsCollectable(PuzzleTargetType type)
    {
        return _mechanics.OfType<AbstractIntMechanic>().Any(m => m.Collects(type));
    }

    public IMechanic GetMechanic(string key)
    {
        return _mechanics.FirstOrDefault(m => m.MechanicKey == key);
    }

    public T GetMechanic<T>() where T : class, IMechanic
    {
        return _mechanics.OfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// Loads the mechanics whose key the arguments hold; the others keep their level.
    /// </summary>
    public void LoadArgs(JsonArgs args)
    {
        IsVisible = !args.flags.ContainsKey("hidden") || !args.flags["hidden"];
        foreach (var mechanic in _mechanics)
        {
            if (args.mechArgs.ContainsKey(mechanic.MechanicKey))
            {
                mechanic.LoadArgs(args);
            }
        }
        if (CellModifiedEvent != null) CellModifiedEvent(this);
    }

    public NewJsonCell ToJson()
    {
        var args = new JsonArgs();
        if (!IsVisible)
        {
            args.flags["hidden"] = true;
        }
        foreach (var mechanic in _mechanics)
        {
            mechanic.SetArgs(args);
        }
        return new NewJsonCell {x = Point.X, y = Point.Y, args = args};
    }

    /// <summary>
    /// Runs the cell mechanics on a pop of the token above; false if one of them holds the pop.
    /// </summary>
    public bool OnPop(M3Core.PopContext context = null)
    {
        var result = true;
        foreach (var mechanic in _mechanics)
        {
            result &= mechanic.OnPop();
        }
        if (OnPopEvent != null) OnPopEvent(this, context);
        return result;
    }

    public void Clear(bool full = false)
    {
        foreach (var mechanic in _mechanics)
        {
            mechanic.Clear();
        }
        if (full)
        {
            IsVisible = true;
        }
    }

    /// <summary>
    /// The goals of the cell's mechanics and token follow the cell being edited.
    /// </summary>
    public void UpdateTargetOnToggle()
    {
        foreach (var mechanic in _mechanics.OfType<ICanUpdateTarget>())
        {
            mechanic.UpdateTarget();
        }
        var token = Token as ICanUpdateTarget;
        if (token != null) token.UpdateTarget();
    }

    public void UpdateView()
    {
        _bordersHandler.UpdateBorders();
    }
}
