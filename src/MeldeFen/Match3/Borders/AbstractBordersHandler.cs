/*
 * Places side and corner pieces around a grid cell wherever its neighbors lack the same feature.
 * Subclasses say whether the cell has the feature, where it sits and which neighbors count as
 * bordering, and they supply the prefab table. UpdateBorders turns the neighborhood into a set of
 * piece indexes, spawns pieces from the pool for new indexes and despawns those no longer needed.
 */
using System.Collections.Generic;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Borders
{
    public abstract class AbstractBordersHandler
    {
        protected M3Core m3Core;

        private readonly Transform transform;

        /// <summary>
        /// Direction i and direction (i+1)%4 are always adjacent sides, and the corner checks below
        /// rely on this order.
        /// </summary>
        private readonly RectPoint[] directions = new[]
            {RectPoint.South, RectPoint.East, RectPoint.North, RectPoint.West};

        /// <summary>
        /// Spawned pieces by index: 0-3 are sides, 4-7 come from the second row of Arrays and 8-11
        /// from the third.
        /// </summary>
        private readonly Dictionary<int, Transform> snowBorders = new Dictionary<int, Transform>();

        protected AbstractBordersHandler(Transform transform, M3Core m3Core)
        {
            this.transform = transform;
            this.m3Core = m3Core;
        }

        protected abstract bool CanHaveBorders { get; }

        protected abstract RectPoint Point { get; }

        protected abstract bool HasBorderWith(RectPoint point);

        protected abstract Transform[][] Arrays { get; }

        public void UpdateBorders()
        {
            if (!CanHaveBorders)
            {
                if (snowBorders.Count > 0)
                {
                    foreach (Transform start in snowBorders.Values)
                    {
                        m3Core.Pool.Despawn(start);
                    }
                }

                snowBorders.Clear();
                return;
            }

            var indexes = new HashSet<int>();

            bool[] sides = new bool[4];
            bool[] corners = new bool[4];

            for (var i = 0; i < directions.Length; i++)
            {
                // corners[i] is set when the diagonal neighbor between direction i and the next
                // direction does not border, meaning it shares the feature.
                RectPoint currPoint = Point + directions[i];
                RectPoint anotherPoint = currPoint + directions[(i + 1) % 4];
                if (HasBorderWith(currPoint))
                {
                    sides[i] = true;
                    indexes.Add(i);
                }

                if (!HasBorderWith(anotherPoint))
                {
                    corners[i] = true;
                }
            }

            for (var i = 0; i < 4; i++)
            {
                // For example, south and east neighbors both bordering give indexes 0, 1 and 4,
                // and index 4 maps to Arrays[1][0].
                if (sides[i] && sides[(i + 1) % 4])
                {
                    indexes.Add(4 + i);
                }
            }

            for (var i = 0; i < 4; i++)
            {
                // Piece 8+i is used when side i borders, the next side does not, and the diagonal
                // between them shares the feature.
                if (sides[i] && !sides[(i + 1) % 4] && corners[i])
                {
                    indexes.Add(8 + i);
                }
            }

            foreach (int idx in indexes)
            {
                if (!snowBorders.ContainsKey(idx))
                {
                    AddSnowPart(idx, GetSnowPartByIndex(idx));
                }
            }


            // Stale keys are collected first because the dictionary can't be changed while it is
            // being enumerated.
            var itemsToRemove = new List<int>();
            foreach (var kv in snowBorders)
            {
                if (!indexes.Contains(kv.Key))
                {
                    itemsToRemove.Add(kv.Key);
                }
            }

            foreach (int idx in itemsToRemove)
            {
                m3Core.Pool.Despawn(snowBorders[idx]);
                snowBorders.Remove(idx);
            }
        }


        private void AddSnowPart(int index, Transform prefab)
        {
            Transform t = m3Core.Pool.Spawn(prefab);
            t.transform.parent = transform;
            t.localPosition = new Vector3(0, 0, 0);
            // Resets the scale magnitude to 1 but keeps the sign of the spawned instance, so
            // mirrored prefabs stay mirrored.
            t.localScale = new Vector3(Mathf.Sign(t.localScale.x), Mathf.Sign(t.localScale.y), 1);
            snowBorders.Add(index, t);
        }

        private Transform GetSnowPartByIndex(int index)
        {
            // Index 6 gives i = 2 and j = 1, so entry 2 of the second array.
            int i = index % 4;
            int j = index / 4;

            return Arrays[j][i];
        }
    }
}
