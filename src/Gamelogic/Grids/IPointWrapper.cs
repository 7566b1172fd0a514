namespace Gamelogic.Grids
{
	/// <summary>
	/// Describes a wrapping rule that is applied to a point before it is used to index a grid. 
	/// </summary>
	/// 
	/// <remarks>
	/// 	See the topic <i>Wrapping</i> in the manual for more information.
	/// </remarks>
	[Version(1, 7, 0)]
	public interface IPointWrapper<TPoint> where TPoint : IGridPoint<TPoint>
	{
		/// <summary>
		/// Applied before indexing, so the result must be a point the grid holds.
		/// </summary>
		TPoint Wrap(TPoint point);
	}
}
