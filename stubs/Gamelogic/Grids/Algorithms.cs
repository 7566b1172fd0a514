// Stand-in for the grid library's grid algorithms (Gamelogic.Grids): written from the project's callers.
using System;
using System.Collections.Generic;

namespace Gamelogic.Grids
{
    public static class Algorithms
    {
        /// <summary>
        /// Flood fill: the point and every grid point reachable from it through neighbours
        /// (GetAllNeighbors) where isConnected(from, to) holds. The start point is included when
        /// the grid contains it; otherwise the set is empty.
        /// </summary>
        public static HashSet<TPoint> GetConnectedSet<TCell, TPoint>(
            this IGrid<TCell, TPoint> grid,
            TPoint point,
            Func<TPoint, TPoint, bool> isConnected)
            where TPoint : IGridPoint<TPoint>
        {
            var connected = new HashSet<TPoint>();
            if (!grid.Contains(point))
            {
                return connected;
            }

            var open = new Queue<TPoint>();
            connected.Add(point);
            open.Enqueue(point);

            while (open.Count > 0)
            {
                var current = open.Dequeue();
                foreach (var neighbor in grid.GetAllNeighbors(current))
                {
                    if (connected.Contains(neighbor) || !grid.Contains(neighbor))
                    {
                        continue;
                    }

                    if (isConnected(current, neighbor))
                    {
                        connected.Add(neighbor);
                        open.Enqueue(neighbor);
                    }
                }
            }

            return connected;
        }
    }
}
