using System.Collections.Generic;
using UnityEngine;

namespace Gamelogic.Grids
{
	/// <summary>
	/// Returns the geometry information for a map.
	/// </summary>
	[ExperimentalAttribute]
	[Version(1, 14, 0)]
	public interface IMeshMap<TPoint> where TPoint : IGridPoint<TPoint>
	{
		/// <summary>
		/// For each point, GetVertices and GetUVs must yield the same count, one UV per vertex, or
		/// the mesh breaks.
		/// </summary>
		IMap<TPoint> Map2D { get; }

		/// <summary>
		/// Returns the positions of the points that define this mesh.
		/// </summary>
		IEnumerable<Vector3> GetVertices(TPoint point);

		/// <summary>
		/// Returns the vertices texture coordinates.
		/// </summary>
		IEnumerable<Vector2> GetUVs(TPoint point);

		/// <summary>
		/// Returns the triangles indices describing the mesh. The vertexIndex refers
		/// to the first vertex in the GetVertices sequence that will be included in these
		/// triangles.
		/// </summary>
		IEnumerable<int> GetTriangles(TPoint point, int vertexIndex);
	}
}
