using UnityEngine;

namespace Gamelogic.Grids
{
	/// <summary>
	/// Denotes an object that is able to convert a grid coordinate to a world
	/// coordinate.
	/// </summary>
	[Version(1, 8, 0)]
	public interface IGridToWorldMap<TPoint> where TPoint : IGridPoint<TPoint>
	{
		/// <summary>
		/// Gets a position on a plane associated with this object.
		/// </summary>
		Vector2 this[TPoint point] { get; }
	}
}
