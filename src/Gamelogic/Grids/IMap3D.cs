using UnityEngine;

namespace Gamelogic.Grids
{
	/// <summary>
	/// A generalization of GLMap for three dimensional maps.
	/// </summary>
	[Version(1, 0, 0)]
	public interface IMap3D<TPoint> where TPoint : IGridPoint<TPoint>
	{
		#region Public Member Functions/////////////////////////////////////

		/// <summary>
		/// Transforms a grid coordinate to a corresponding position in 3D space.
		/// </summary>
		Vector3 this[TPoint point] { get; }

		/// <summary>
		/// Gets the grid point that corresponds to the specified position in 3D space.
		/// </summary>
		TPoint this[Vector3 point] { get; }

		/// <summary>
		/// Returns the 2D equivalent of this 3D map.
		/// </summary>
		IMap<TPoint> To2D();
		#endregion
	}
}
