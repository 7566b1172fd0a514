using System.Collections;
using System.Collections.Generic;

namespace Gamelogic.Grids
{
	/// <summary>
	/// Denotes an untyped grid. 
	/// </summary>
	[Version(1, 8, 0)]
	public interface IGrid<TPoint> : IGridSpace<TPoint> where TPoint : IGridPoint<TPoint>
	{
		/// <summary>
		/// Gets or sets the contents of the specified cell.
		/// </summary>
		object this[TPoint point] { get; set; }

		/// <summary>
		/// Gets all the points adjacent to the specified point. The order in the 
		/// returned enumeration is unspecified.
		/// </summary>
		IEnumerable<TPoint> GetAllNeighbors(TPoint point);

		/// <summary>
		/// Clones the structure of the grid, but not the contents.
		/// </summary>
		/// <remarks>
		/// 	<para>
		/// 		See also the topic <i>Cloning</i> in the user manual.
		/// 	</para>
		/// </remarks>
		/// <typeparam name="TNewCell">The type of the cells of the resulting grid.</typeparam>
		IGrid<TNewCell, TPoint> CloneStructure<TNewCell>();

		/// <summary>
		/// Gets a set of points with the specified count. 
		/// This set of points is intended for doing large operations on graphs and no specific 
		/// properties are guaranteed.
		/// </summary>
		[Version(1, 1, 0)]
		IEnumerable<TPoint> GetLargeSet(int n);

		/// <summary>
		/// Gets the points that need to be stored for the grid structure.
		/// </summary>
		[Version(1, 1, 0)]
		IEnumerable<TPoint> GetStoragePoints();

		/// <summary>
		/// Gets all the values of the grid.
		/// </summary>
		IEnumerable Values { get; }
	}

	/// <summary>
	/// Denotes a grid.
	/// </summary>
	[Version(1, 0, 0)]
	public interface IGrid<TCell, TPoint> : IGrid<TPoint> where TPoint : IGridPoint<TPoint>
	{
		/// <summary>
		/// Gets or sets the contents of the specified cell.
		/// </summary>
		new TCell this[TPoint point] { get; set; }

		/// <summary>
		/// Gets all the values of the grid.
		/// </summary>
		new IEnumerable<TCell> Values { get; }
	}
}
