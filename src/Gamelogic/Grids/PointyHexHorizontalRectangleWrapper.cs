using Gamelogic.Extensions;

namespace Gamelogic.Grids
{
	/// <summary>
	/// Wraps points in a 2D array into a corresponding point in a point hex rectangle. The wrapping is such
	/// that if this wrapper is used for all axial directions, we obtain horizontal rectangular grid, where
	/// the left side is not aligned  (i.e. the row is shifted by half a tile height).
	/// </summary>
	[Version(1, 7, 0)]
	[Experimental]
	public class PointyHexHorizontalRectangleWrapper : IPointWrapper<PointyHexPoint>
	{
		private readonly int width;

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="width">The width of the corresponding rectangle.</param>
		public PointyHexHorizontalRectangleWrapper(int width)
		{
			this.width = width;
		}

		/// <summary>
		/// Wraps a given point.
		/// </summary>
		/// <param name="point">The point to wrap.</param>
		/// <returns>A wrapped version of a point.</returns>
		public PointyHexPoint Wrap(PointyHexPoint point)
		{
			// Shifting X by Y div 2 turns the axial column into a rectangle column, wraps it into
			// 0..width-1, then shifts back. For width 5 and point (6, 3): 6+1=7, 7 mod 5=2, 2-1=1,
			// giving (1, 3).
			return new PointyHexPoint(
				GLMathf.Mod(point.X + GLMathf.Div(point.Y, 2), width) - GLMathf.Div(point.Y, 2),
				point.Y);
		}
	}
}
