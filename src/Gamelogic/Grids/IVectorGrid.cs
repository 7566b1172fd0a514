using System.Collections.Generic;

namespace Gamelogic.Grids
{
	/// <summary>
	/// The interface for a grid that supports vectors.
	/// </summary>
	[Version(1, 0, 0)]
	public interface IVectorGrid<TCell, TPoint, TBasePoint> : IGrid<TCell, TPoint>
		where TPoint : ISplicedVectorPoint<TPoint, TBasePoint>, IGridPoint<TPoint>
		where TBasePoint : IVectorPoint<TBasePoint>, IGridPoint<TBasePoint>
	{
		/// <summary>
		/// Gets the possible differences between two points in this grid.
		/// </summary>
		IEnumerable<TPoint> GetNeighborDirections(int cellIndex);
	}
}
