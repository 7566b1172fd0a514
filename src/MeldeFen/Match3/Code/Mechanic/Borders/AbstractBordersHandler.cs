/*
 * Keeps a set of pooled border sprites under a transform, matching which neighbours and diagonals
 * differ from the owner. Subclasses supply the owner's point, whether it may have borders at all,
 * the neighbour test, and three prefab arrays for edges, outer corners and inner corners.
 * UpdateBorders computes the wanted piece indexes, spawns the missing ones and despawns pieces no
 * longer wanted, so it can be called again whenever the board changes.
 */
using System.Collections.Generic;
using MeldeFen.Match3.Code.Mechanic.Node;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Borders
{
    public abstract class AbstractBordersHandler
    {
        /// <summary>
        /// Order matters: each entry and the next one, wrapping around, form a corner, so index 0
        /// pairs South with East, 1 pairs East with North, and so on.
        /// </summary>
        private static readonly RectPoint[] Directions = {RectPoint.South, RectPoint.East, RectPoint.North, RectPoint.West};
        /// <summary>
        /// Spawned pieces keyed by piece index: 0–3 are edges, 4–7 outer corners and 8–11 inner
        /// corners.
        /// </summary>
        private readonly Dictionary<int, Transform> _snowBorders = new Dictionary<int, Transform>();
        
        private M3Core _m3Core;
        private readonly Transform _transform;

        protected AbstractBordersHandler(Transform transform)
        {
            _transform = transform;
        }

        protected M3Core Core
        {
            get { return _m3Core ?? (_m3Core = Singleton<M3Core>.Instance); }
        }

        protected abstract bool CanHaveBorders { get; }

        protected abstract RectPoint Point { get; }

        protected abstract bool HasBorderWith(RectPoint point);

        protected abstract Transform[][] Arrays { get; }

        public void UpdateBorders()
        {
            // When the owner may not have borders, every spawned piece is returned to the pool and
            // the map is emptied.
            if (!CanHaveBorders)
            {
                if (_snowBorders.Count > 0)
                {
                    foreach (var snowBorder in _snowBorders.Values)
                    {
                        Core.Pool.Despawn(snowBorder);
                    }
                }

                _snowBorders.Clear();
                return;
            }

            var indexes = new HashSet<int>();
            
            var outBorders = new bool[4];
            var inBorders = new bool[4];

            for (var i = 0; i < Directions.Length; i++)
            {
                // p1 is the side neighbour in direction i; p2 is the diagonal between directions i
                // and i+1.
                var p1 = Point + Directions[i];
                var p2 = p1 + Directions[(i + 1) % 4];

                if (HasBorderWith(p1))
                {
                    outBorders[i] = true;
                    indexes.Add(i);
                }

                // inBorders[i] marks a diagonal of the same kind, that is, one for which
                // HasBorderWith is false.
                if (!HasBorderWith(p2))
                {
                    inBorders[i] = true;
                }
            }

            for (var i = 0; i < 4; i++)
            {
                // Two bordered sides in a row meet in an outer corner; for example, South and East
                // bordered gives index 4.
                if (outBorders[i] && outBorders[(i + 1) % 4])
                {
                    indexes.Add(4 + i);
                }
            }

            for (var i = 0; i < 4; i++)
            {
                // An inner corner, index 8+i, needs side i bordered, side i+1 open, and the
                // diagonal between them of the same kind.
                if (outBorders[i] && !outBorders[(i + 1) % 4] && inBorders[i])
                {
                    indexes.Add(8 + i);
                }
            }

            foreach (var borderIndex in indexes)
            {
                if (!_snowBorders.ContainsKey(borderIndex))
                {
                    AddSnowPart(borderIndex, GetSnowPartByIndex(borderIndex));
                }
            }

            // Stale keys are collected first because removing from the dictionary while
            // enumerating it would throw.
            var despawn = new List<int>();
            foreach (var border in _snowBorders)
            {
                if (!indexes.Contains(border.Key))
                {
                    despawn.Add(border.Key);
                }
            }

            foreach (var i in despawn)
            {
                Core.Pool.Despawn(_snowBorders[i]);
                _snowBorders.Remove(i);
            }
        }

        private void AddSnowPart(int index, Transform prefab)
        {
            var snowPart = Core.Pool.Spawn(prefab);
            snowPart.transform.parent = _transform;
            snowPart.localPosition = new Vector3(0, 0, 0);
            // Resets the magnitude to 1 but keeps the sign, so a mirrored prefab stays mirrored; a
            // scale of (-0.5, 2) becomes (-1, 1).
            snowPart.localScale = new Vector3(Mathf.Sign(snowPart.localScale.x), Mathf.Sign(snowPart.localScale.y), 1);

            _snowBorders.Add(index, snowPart);
        }

        private Transform GetSnowPartByIndex(int index)
        {
            // The row is the piece group and the column the direction; index 9 reads Arrays[2][1],
            // the inner corner between East and North.
            var x = index % 4;
            var y = index / 4;

            return Arrays[y][x];
        }
    }

    public class WaterBordersHandler : AbstractBordersHandler
    {
        private readonly CellController _cell;
        
        /// <summary>
        /// Captured from the node singleton when this class is first initialised, so that node must
        /// exist by then.
        /// </summary>
        private static readonly Transform[][] ArraysImpl = new[]
        {
            WaterMechanicNode.Instance.WaterBorders, WaterMechanicNode.Instance.WaterOutCorners,
            WaterMechanicNode.Instance.WaterRightInCorners
        };

        public WaterBordersHandler(CellController c) : base(c.transform)
        {
            _cell = c;
        }

        protected override bool CanHaveBorders
        {
            // Only cells with a positive ArrowCell value get water borders.
            get { return _cell["ArrowCell"] > 0; }
        }

        protected override RectPoint Point
        {
            get { return _cell.Point; }
        }

        protected override Transform[][] Arrays
        {
            get { return ArraysImpl; }
        }

        protected override bool HasBorderWith(RectPoint point)
        {
            CellController c;
            Core.Cells.TryGetValue(point,out c);
            // A missing neighbour, or one with ArrowCell at zero or below, counts as bordered.
            return c == null || c["ArrowCell"] <= 0;
        }
    }
}
