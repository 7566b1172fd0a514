using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code
{
    /// <summary>
    /// Lets tokens fall into emptied cells and brings new ones in from the top row.
    /// </summary>
    public class M3Gravity
    {
        private static readonly Dictionary<string, int> Weights = new Dictionary<string, int>();

        private readonly M3Core _core;
        private bool[] _marked = new bool[0];

        public M3Gravity(M3Core core)
        {
            _core = core;
        }

        /// <summary>
        /// The columns where something left the board since gravity last ran there.
        /// </summary>
        public bool[] TEST_MarkedForFallDown
        {
            get
            {
                if (_marked.Length != _core.width) _marked = new bool[_core.width];
                return _marked;
            }
        }

        /// <summary>
        /// How often new tokens are of this class (one in "tFreq" of its level mechanic), or never
        /// while the board holds the "maxOnField" that the level allows.
        /// </summary>
        public static void UpdateWeightOf(string typeName)
        {
            var core = M3Core.Instance;
            var max = core.GetMechanicValue(typeName, "maxOnField");
            var onField = core.tokens.Values.Count(t => t.GetType().Name == typeName);
            Weights[typeName] = max > 0 && onField >= max ? 0 : core.GetMechanicValue(typeName, "tFreq");
        }

        /// <summary>
        /// Fills the empty shown cells of the marked columns from the cells above them; when no
        /// column can fill a cell, a token slides in from a neighbouring column above. True if
        /// anything moved.
        /// </summary>
        public bool Update()
        {
            var moved = false;
            for (var x = 0; x < _core.width; x++)
            {
                if (!TEST_MarkedForFallDown[x]) continue;
                TEST_MarkedForFallDown[x] = false;
                moved |= FillColumn(x);
            }
            return moved || Slide();
        }

        private bool FillColumn(int x)
        {
            var moved = false;
            var spawned = 0;
            for (var y = 0; y < _core.height; y++)
            {
                var p = new RectPoint(x, y);
                if (!IsEmpty(p)) continue;
                bool open;
                var column = Column(p, out open);
                var source = column.Where(q => _core.tokens.ContainsKey(q)).Select(q => _core.tokens[q]).FirstOrDefault();
                if (source != null)
                {
                    Fall(source, p);
                    moved = true;
                }
                else if (open)
                {
                    var top = column.Count == 0 ? p : column.Last();
                    var name = TokenToMake(_core.Cells[top]);
                    var token = _core.AddByPoint(p, Singleton<M3Prefabs>.Instance.GetTokenByName(name));
                    token.transform.localPosition = _core.map[new RectPoint(top.X, _core.height + spawned++)];
                    _core.OnTopTokenAdded(name, token);
                    Fall(token, p);
                    moved = true;
                }
            }
            return moved;
        }

        /// <summary>
        /// A generator cell makes its token one time in the "tFreq" of "TOKENGenerator"; any cell
        /// makes a token class that the level names by the weight of that class; else a simple
        /// token.
        /// </summary>
        private string TokenToMake(CellController top)
        {
            var generator = top.GetMechanic<GeneratorCellIntMechanic>();
            if (generator != null && generator.IntValue > 0)
            {
                var frequency = _core.GetMechanicValue(generator.TokenName + "Generator", "tFreq");
                if (frequency > 0 && UnityEngine.Random.Range(0, frequency) == 0) return generator.TokenName;
            }
            foreach (var name in _core.Mechanics.Keys.Where(k => Singleton<M3Prefabs>.Instance.GetTokenByName(k) != null).ToList())
            {
                UpdateWeightOf(name);
                if (Weights[name] > 0 && UnityEngine.Random.Range(0, Weights[name]) == 0) return name;
            }
            return "SimpleToken";
        }

        private bool IsEmpty(RectPoint p)
        {
            CellController cell;
            return _core.Cells.TryGetValue(p, out cell) && cell.IsVisible && !_core.tokens.ContainsKey(p);
        }

        /// <summary>
        /// The shown cells above p that a token falling into p comes through, nearest first,
        /// across holes and from a teleport exit on to its entry. The walk stops at a hidden cell,
        /// a divider or a token that cannot fall; open tells whether it reached a shown top-row
        /// cell that is no teleport exit, where new tokens come in.
        /// </summary>
        private List<RectPoint> Column(RectPoint p, out bool open)
        {
            var column = new List<RectPoint>();
            var q = p;
            open = false;
            while (true)
            {
                CellController cell;
                _core.Cells.TryGetValue(q, out cell);
                var entry = cell == null ? null : _core.TeleportController.GetEntryOf(cell);
                var next = entry != null ? entry.Point : q + RectPoint.North;
                if (entry == null && next.Y >= _core.height)
                {
                    open = cell != null && cell["TeleportExit"] == 0;
                    return column;
                }
                if (entry == null && CellDividersMechanicNode.IsThereBorderBetween(q, next)) return column;
                CellController nextCell;
                AbstractToken token;
                if (_core.Cells.TryGetValue(next, out nextCell))
                {
                    if (!nextCell.IsVisible) return column;
                    if (_core.tokens.TryGetValue(next, out token) && !CanFall(token)) return column;
                    column.Add(next);
                }
                q = next;
            }
        }

        private static bool CanFall(AbstractToken token)
        {
            return !token.IsFixed && !token.IsMoving;
        }

        private bool Slide()
        {
            foreach (var p in _core.Cells.Keys.Where(IsEmpty).OrderBy(p => p.Y))
            {
                foreach (var side in new[] {RectPoint.West, RectPoint.East})
                {
                    AbstractToken token;
                    var from = p + RectPoint.North + side;
                    if (_core.tokens.TryGetValue(from, out token) && CanFall(token) && !IsEmpty(from + RectPoint.South))
                    {
                        Fall(token, p);
                        return true;
                    }
                }
            }
            return false;
        }

        private void Fall(AbstractToken token, RectPoint to)
        {
            if (_core.tokens.Remove(token.Point)) TEST_MarkedForFallDown[token.Point.X] = true;
            token.Point = to;
            _core.tokens[to] = token;
            _core.MarkAsMoving(token, "Fall");
            var distance = (token.transform.localPosition - _core.map[to]).magnitude / _core.side;
            token.transform.DOLocalMove(_core.map[to], _core.simulationDurationPerCell * distance)
                .OnComplete(() =>
                {
                    _core.ClearMovingMark(token, "Fall");
                    token.OnVisualPositionChangedEvent(true, true);
                });
        }
    }
}
