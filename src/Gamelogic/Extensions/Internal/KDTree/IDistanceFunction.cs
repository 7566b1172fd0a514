using UnityEngine;

namespace Gamelogic.Extensions.Internal.KDTree
{
	/// <summary>
	/// IDistanceFunction interface.
	/// Distance functions are used in the search nodes to find the right path. They will have different effects depending on the distance function chosen.
	/// Custom distance functions can be created, but one of the provided implementions will suffice for most cases.
	/// </summary>
	public interface IDistanceFunction
	{
		float Distance(Vector2 p1, Vector2 p2);
		/// <summary>
		/// Distance from a point to the axis-aligned rectangle spanned by min and max.
		/// </summary>
		float DistanceToRectangle(Vector2 point, Vector2 min, Vector2 max);	
	}
}
