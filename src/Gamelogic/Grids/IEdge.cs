using System.Collections.Generic;

namespace Gamelogic.Grids
{
	/// <summary>
	/// Denotes an object that consists of an edge of another object.
	/// </summary>
	[Version(1, 1, 0)]
	public interface IEdge<TPoint>
	{
		/// <summary>
		/// Gets all the points of grid cells that create this edge.
		/// The order in the collection is unspecified.
		/// </summary>
		IEnumerable<TPoint> GetEdgeFaces();
	}
}
