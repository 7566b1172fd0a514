using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code
{
    /// <summary>
    /// Finds the lines of three or more tokens of one colour, and the swaps that line one up.
    /// </summary>
    public class M3Scanner
    {
        private static readonly RectPoint[] Axes = {RectPoint.East, RectPoint.North};

        private readonly M3Core _core;

        public M3Scanner(M3Core core)
        {
            _core = core;
        }

        /// <summary>
        /// A swap of the token at one with its neighbour in the direction.
        /// </summary>
        public class ScannerResult
        {
            public RectPoint one;
            public RectPoint direction;

            /// <summary>
            /// The other cell of the swap.
            /// </summary>
            public RectPoint GetKeyPoint()
            {
                return one + direction;
            }

            /// <summary>
            /// How far the swap's cells are from the nearest piece of the goal.
            /// </summary>
            public int GetDistanceToTarget(PuzzleTargetInst target)
            {
                return Distance(target, one, GetKeyPoint());
            }

            /// <summary>
            /// How far the bomb at one is from the nearest piece of the goal.
            /// </summary>
            public int GetBombDistanceToTarget(PuzzleTargetInst target)
            {
                return Distance(target, one);
            }

            private static int Distance(PuzzleTargetInst target, params RectPoint[] from)
            {
                var points = target.GetTargetPoints().ToList();
                return points.Count == 0 ? int.MaxValue : points.Min(p => from.Min(f => f.DistanceFrom(p)));
            }
        }

        public ScannerResult ScanFor2()
        {
            return ScanFor2All(false).FirstOrDefault();
        }

        /// <summary>
        /// The swaps of two free neighbours that line up a match; the first one found, or every
        /// one when all is set.
        /// </summary>
        public List<ScannerResult> ScanFor2All(bool all)
        {
            var results = new List<ScannerResult>();
            var tokens = _core.tokens;
            foreach (var p in tokens.Keys.ToList())
            {
                foreach (var direction in Axes)
                {
                    var q = p + direction;
                    AbstractToken t1 = tokens[p], t2;
                    if (!tokens.TryGetValue(q, out t2) || !t1.IsInteractiveAndFree || !t2.IsInteractiveAndFree) continue;
                    tokens[p] = t2;
                    tokens[q] = t1;
                    var match = HasMatchAt(p) || HasMatchAt(q);
                    tokens[p] = t1;
                    tokens[q] = t2;
                    if (!match) continue;
                    results.Add(new ScannerResult {one = p, direction = direction});
                    if (!all) return results;
                }
            }
            return results;
        }

        public bool HasMatchAt(RectPoint p)
        {
            return Axes.Any(axis => Line(p, axis).Count >= 3);
        }

        /// <summary>
        /// Each group of matching tokens: the lines of three or more that cross or touch one
        /// another make one group.
        /// </summary>
        public List<List<AbstractToken>> FindMatches()
        {
            var groups = new List<List<AbstractToken>>();
            var grouped = new Dictionary<AbstractToken, List<AbstractToken>>();
            foreach (var p in _core.tokens.Keys.ToList())
            {
                foreach (var axis in Axes)
                {
                    var line = Line(p, axis);
                    if (line.Count < 3) continue;
                    var group = line.Select(t => grouped.ContainsKey(t) ? grouped[t] : null).FirstOrDefault(g => g != null);
                    if (group == null)
                    {
                        group = new List<AbstractToken>();
                        groups.Add(group);
                    }
                    foreach (var token in line.Where(t => !group.Contains(t)))
                    {
                        group.Add(token);
                        grouped[token] = group;
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// The run of tokens ready for matching with the colour of the token at p, along the
        /// axis through p.
        /// </summary>
        private List<AbstractToken> Line(RectPoint p, RectPoint axis)
        {
            var line = new List<AbstractToken>();
            AbstractToken token;
            if (!_core.tokens.TryGetValue(p, out token) || !token.IsReadyForMatching) return line;
            line.Add(token);
            foreach (var step in new[] {axis, -axis})
            {
                AbstractToken next;
                for (var q = p + step; _core.tokens.TryGetValue(q, out next) && next.IsReadyForMatching && next.Color == token.Color; q += step)
                {
                    line.Add(next);
                }
            }
            return line;
        }
    }
}
