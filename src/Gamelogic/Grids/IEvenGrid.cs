using System.Collections.Generic;

namespace Gamelogic.Grids
{
	/// <summary>
	/// Denotes a grid where the base coordinates system is rectangular.
	/// </summary>
	[Version(1, 0, 0)]
	public interface IEvenGrid<TCell, TPoint, TBasePoint> : IVectorGrid<TCell, TPoint, TBasePoint>
		where TPoint : ISplicedVectorPoint<TPoint, TBasePoint>, IGridPoint<TPoint>
		where TBasePoint : IVectorPoint<TBasePoint>, IGridPoint<TBasePoint>
	{
		/// <summary>
		/// Gets the principle neighbor directions for the grid.
		/// </summary>
		IEnumerable<TPoint> GetPrincipleNeighborDirections();
	}
}
