using System.Collections.Generic;

namespace Gamelogic.Grids
{
	/// <summary>
	/// A IShape describes the shape of a group of points.
	/// </summary>
	public interface IShape<TPoint> : IEnumerable<TPoint> where TPoint : IGridPoint<TPoint>
	{
		/// <summary>
		/// Determines whether this shape contains the specified point.
		/// </summary>
		/// <param name="point"></param>
		/// <returns>True if the shape contains the point, false otherwise.</returns>
		bool Contains(TPoint point);
	}
}
