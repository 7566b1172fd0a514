using System;
using Gamelogic.Extensions;
using UnityEngine;

using Mathf = UnityEngine.Mathf;

namespace Gamelogic.Grids
{
	/// <summary>
	/// <para>A map for the PointyHexPoint type, using the pointy top configuration.</para>
	/// </summary>
	[Version(1, 0, 0)]
	public class PointyHexMap : AbstractMap<PointyHexPoint>
	{
		private readonly float hexHeight;

		/// <summary>
		/// Creates a new instance with a specified cell size.
		/// </summary>
		/// <param name="cellDimensions"></param>
		/// <returns></returns>
		/// <remarks><para><paramref name="cellDimensions"/> specifies the full width and height of the cell (which form a rectangle around the
		/// hexagon.
		/// </para>
		/// </remarks>
		public PointyHexMap(Vector2 cellDimensions) : base(cellDimensions)
		{
			// Rows overlap by a quarter cell, so the row step is three quarters of the cell
			// height.
			hexHeight = 1.5f*cellDimensions.y/2f;
		}

		/// <inheritdoc />
		public override Vector2 GridToWorld(PointyHexPoint point)
		{
			// Each row moves half a cell to the right, which gives the pointy hex stagger.
			float xPos = (point.X + point.Y/2f)*cellDimensions.x;
			float yPos = point.Y*hexHeight;

			return new Vector2(xPos, yPos);
		}

		/// <inheritdoc />
		public override PointyHexPoint RawWorldToGrid(Vector2 point)
		{
			float halfCellHeight = hexHeight/1.5f;

			var c2 = point.y/halfCellHeight;
			var c1 = point.x/cellDimensions.x;

			// These three floors split the plane into triangles along the three hex edge
			// directions.
			float a = Mathf.FloorToInt(-c1 + c2);
			float b = Mathf.FloorToInt(c1 + c2);
			float c = Mathf.FloorToInt(-2*c1);

			// The sum is divided by three so each cell's group of triangles maps to a single axial
			// coordinate.
			float R = Mathf.FloorToInt((a + c + 2)/3);
			float Q = Mathf.FloorToInt((b - c + 1)/3);

			float col = Q + R;
			float row = -R;

			return new PointyHexPoint(
				Mathf.FloorToInt(row),
				Mathf.FloorToInt(col));
		}
	}
}
