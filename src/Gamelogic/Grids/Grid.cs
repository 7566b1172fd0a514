using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Gamelogic.Grids
{
	[Version(1,8)]
	public class PointListMap : IGridToWorldMap<LinePoint>
	{
		/// <summary>
		/// The list is copied into an array once, so later changes to the source sequence do not
		/// move points already placed.
		/// </summary>
		private readonly Vector2[] pointList;

		public PointListMap(IEnumerable<Vector2> pointList)
		{
			this.pointList = Enumerable.ToArray(pointList);
		}


		/// <summary>	Indexer to get items within this collection using array index syntax. </summary>
		///
		/// <param name="point">	Zero-based index of the point to get</param>
		///
		/// <returns>	The point. </returns>
		public Vector2 this[LinePoint point]
		{
			// The point is cast to an int and used directly as an index; a value outside the list
			// throws.
			get { return pointList[(int) point]; }
		}
	}

	[Version(1,8)]
	public class SplicedMap<TBasePoint> : IGridToWorldMap<SplicedPoint<TBasePoint>> 
		where TBasePoint : IGridPoint<TBasePoint>
	{
		private readonly IGridToWorldMap<TBasePoint> baseMap;
		private readonly Vector2[] offsets;

		public SplicedMap(IGridToWorldMap<TBasePoint> baseMap, IEnumerable<Vector2> offsets)
		{
			this.baseMap = baseMap;
			this.offsets = Enumerable.ToArray(offsets);
		}

		public Vector2 this[SplicedPoint<TBasePoint> point]
		{
			get { return baseMap[point.BasePoint] + offsets[point.I]; }
		}
	}
}
