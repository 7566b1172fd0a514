using UnityEngine;

namespace Gamelogic.Grids
{
	/// <summary>	A 3D map using the x-y plane. </summary>
	///
	/// <typeparam name="TPoint">	Type of the point. </typeparam>
	[Version(1,0)]
	public class Map3DXY<TPoint> : IMap3D<TPoint> where TPoint : IGridPoint<TPoint>
	{
		private readonly IMap<TPoint> map2D;
		private readonly float z;

		public Map3DXY(IMap<TPoint> map2D, float z)
		{
			this.z = z;
			this.map2D = map2D;
		}

		public Vector3 this[TPoint point]
		{
			get
			{
				var p = map2D[point];
				// The z value is fixed for every cell, so all cells lie on one plane parallel to
				// x-y.
				return new Vector3(p.x, p.y, z);
			}
		}

		public TPoint this[Vector3 point]
		{
			get
			{
				// The z of the incoming position is dropped, so any depth maps to the same cell as
				// its x-y projection.
				var map = new Vector2(point.x, point.y);
				return map2D[map];
			}
		}

		public IMap<TPoint> To2D()
		{
			return map2D;
		}
	}

	/// <summary>	A 3D map using the x-z plane. </summary>
	///
	/// <typeparam name="TPoint">	Type of the point. </typeparam>
	[Version(1,0)]
	public class Map3DXZ<TPoint> : IMap3D<TPoint> where TPoint : IGridPoint<TPoint>
	{
		private readonly IMap<TPoint> map2D;
		private readonly float y;

		public Map3DXZ(IMap<TPoint> map2D, float y)
		{
			this.y = y;
			this.map2D = map2D;
		}

		public Vector3 this[TPoint point]
		{
			get
			{
				var p = map2D[point];
				// The 2D y becomes world z, so the grid lies flat on the ground at a fixed height
				// y.
				return new Vector3(p.x, y, p.y);
			}
		}

		public TPoint this[Vector3 point]
		{
			get
			{
				// World y is ignored; only x and z are read, with z taken as the 2D y.
				var map = new Vector2(point.x, point.z);
				return map2D[map];
			}
		}

		public IMap<TPoint> To2D()
		{
			return map2D;
		}
	}
}
