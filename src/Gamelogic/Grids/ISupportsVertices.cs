using System.Collections.Generic;

namespace Gamelogic.Grids
{
	/// <summary>
	/// Denotes an object that supports a property that consists of a collection
	/// of vertices.
	/// </summary>
	[Version(1, 1, 0)]
	public interface ISupportsVertices<TVertexPoint>
	{
		/// <summary>
		/// Gets all the vertices of this map.
		/// </summary>
		IEnumerable<TVertexPoint> GetVertices();
	}
}
