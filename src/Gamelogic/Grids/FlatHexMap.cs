using UnityEngine;

namespace Gamelogic.Grids
{
#region Documentation
	/**
 <summary>
 A specialized {@link AbstractMap&lt;Point&gt;} for hex grids using flat points.
 </summary>

 <para></para>
 <para>
 For more details on the type of conversion this class does, see 
 <a href="../../../../manual/Patterns.html#GridToWorld">Section 4.2. Map subclasses</a>. 
 <para></para>
*/
#endregion
	[Version(1, 0, 0)]
	public class FlatHexMap : AbstractMap<FlatHexPoint>
	{
		private readonly float hexWidth;

		#region Constructors
#region Documentation
		/**
   <summary>
   Constructs a new FlatHexMap.
   </summary>
   <param name = "cellDimensions">The width and height of each cell.</param>
  */
#endregion
		public FlatHexMap(Vector2 cellDimensions) : base(cellDimensions)
		{
			// Columns of flat-topped hexes overlap by a quarter of the cell width, so each column
			// steps 0.75 of the width. A 100-wide cell gives 75.
			this.hexWidth = 1.5f * cellDimensions.x / 2;
		}
		#endregion

		#region Public Methods
#region Documentation
		/**
		 <summary>Transforms a grid point to a world point.</summary> 
		 <param name = "point">A grid point</param>
	 		<returns>A world point corresponding to the grid point.</returns>
	 		<seealso cref = "IMap&lt;P&gt;.GridToWorld(P)"/>
		*/
#endregion
		public override Vector2 GridToWorld(FlatHexPoint point)
		{
			float x = point.X * hexWidth;
			// Each column shifts up by half a cell height. With a height of 80, point (1, 0) maps
			// to y = 40 and (2, -1) maps to y = 0.
			float y = (point.X / 2f + point.Y) * cellDimensions.y;

			return new Vector2(x, y);
		}

#region Documentation
		/**
		 <summary>Raw world to grid conversion. Uses cube coordinates because the 
 		algorithm is less elaborate. 
 		</summary>
		 
 		<param name = "point">A world coordinate.</param>
 		<returns>A grid point corresponding to the world point.</returns>

 		<seealso cref = "IMap&lt;P&gt;.RawWorldToGrid(Vector2)"/>
		*/
		#endregion

		public override FlatHexPoint RawWorldToGrid(Vector2 point)
		{
			// This is half the cell width, so a 100-wide cell gives 50.
			float width = hexWidth / 1.5f;
			// The world y is measured in whole cell heights.
			float height = point.y / cellDimensions.y;

			//Calculate the bounds a cubic index needs to fit in
			float xf0V = point.x / width;

			float xf0_2U = Mathf.FloorToInt(xf0V - height);
			float xf0_2V = Mathf.FloorToInt(xf0V + height);

			float xf2U = Mathf.FloorToInt(-2 * height);

			int x0_3U = Mathf.FloorToInt((xf0_2U + xf2U + 2) / 3);
			int x0_3V = Mathf.FloorToInt((xf0_2V - xf2U + 1) / 3);
			// Cube coordinates always sum to zero, so the third one follows from the other two.
			int x2U_3 = -x0_3U - x0_3V;

			//X increases in the V^{2/3} = U^{-4/3} direction. Y in the U^{2/3} = V^{-4/3} direction
			return new FlatHexPoint(-x2U_3, -x0_3U);
		}

		#endregion 
	}

}
