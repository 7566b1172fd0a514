/*
 * Contract for objects exposing a read-only 3D map keyed by RectPoint.
 */
using Gamelogic.Grids;

namespace _3000Packman
{
    public interface IHasRectMap
    {
        IMap3D<RectPoint> Map { get; }
    }
}
