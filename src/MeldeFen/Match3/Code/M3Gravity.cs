using System.Linq;
using Assets.MeldeFen.Match3;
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
        /// Fills the empty shown cells of the marked columns: a free token falls from above
        /// (across holes, not across a hidden cell or a fixed token), and a column that is open
        /// to its shown top-row cell gets new tokens from there. When no column can fill a cell,
        /// a token slides in from a neighbouring column above. True if anything moved.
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
                var source = FindSource(p);
                if (source != null)
                {
                    Fall(source, p);
                    moved = true;
                }
                else if (IsOpenToTop(p))
                {
                    var token = _core.AddByPoint(p, Singleton<M3Prefabs>.Instance.GetTokenByName("SimpleToken"));
                    token.transform.localPosition = _core.map[new RectPoint(x, _core.height + spawned++)];
                    Fall(token, p);
                    moved = true;
                }
            }
            return moved;
        }

        private bool IsEmpty(RectPoint p)
        {
            CellController cell;
            return _core.Cells.TryGetValue(p, out cell) && cell.IsVisible && !_core.tokens.ContainsKey(p);
        }

        private AbstractToken FindSource(RectPoint p)
        {
            for (var q = p + RectPoint.North; q.Y < _core.height; q += RectPoint.North)
            {
                CellController cell;
                if (!_core.Cells.TryGetValue(q, out cell)) continue;
                if (!cell.IsVisible) return null;
                AbstractToken token;
                if (!_core.tokens.TryGetValue(q, out token)) continue;
                return CanFall(token) ? token : null;
            }
            return null;
        }

        private bool IsOpenToTop(RectPoint p)
        {
            CellController top;
            if (!_core.Cells.TryGetValue(new RectPoint(p.X, _core.height - 1), out top) || !top.IsVisible) return false;
            for (var q = p + RectPoint.North; q.Y < _core.height; q += RectPoint.North)
            {
                CellController cell;
                AbstractToken token;
                if (_core.Cells.TryGetValue(q, out cell) && !cell.IsVisible) return false;
                if (_core.tokens.TryGetValue(q, out token) && !CanFall(token)) return false;
            }
            return true;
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
                    if (_core.tokens.TryGetValue(p + RectPoint.North + side, out token) && CanFall(token))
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
                .OnComplete(() => _core.ClearMovingMark(token, "Fall"));
        }
    }
}
