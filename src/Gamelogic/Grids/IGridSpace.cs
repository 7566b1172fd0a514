using System.Collections.Generic;

namespace Gamelogic.Grids
{
	/// <summary>
	/// Denotes a space that has a finite number of points, but for which those points are not 
	/// organized in accordance with a grid structure, i.e. there is not 
	/// implied structure in the relation of the points, other than their distances to each other. 
	/// </summary>
	[Version(1, 0, 0)]
	public interface IGridSpace<TPoint> : IEnumerable<TPoint> where TPoint : IGridPoint<TPoint>
	{
		/// <summary>
		/// Determines whether this space contains at specified point or not.
		/// </summary>
		bool Contains(TPoint point);
	}
}
