namespace Gamelogic.Grids
{
	/// <summary>
	/// Denotes an object that supports a property that consists of a collection
	/// of edges.
	/// </summary>
	[Version(1, 1, 0)]
	public interface ISupportsEdges<TVertexPoint>
	{
		/// <summary>
		/// Gets all the edges of this map.
		/// </summary>
		System.Collections.Generic.IEnumerable<TVertexPoint> GetEdges();
	}
}
