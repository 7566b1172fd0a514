using UnityEngine;

namespace Gamelogic.Grids
{
	/// <summary>
	/// Denotes a grid cell that has a color.
	/// </summary>
	[Version(1, 8, 0)]
	public interface IColorableCell : ICell
	{
		/// <summary>
		/// The color of the cell.
		/// </summary>
		Color Color { get; set; }
	}
}
