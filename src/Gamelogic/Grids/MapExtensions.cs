/*
 * Traces a straight line on a 2D map by interpolating the endpoints' world positions and
 * converting each sample back to a grid point.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gamelogic.Grids
{
	[Version(1,10)]
	public static class MapExtensions
	{
		public static List<TPoint> GetLine<TPoint>(this IMap<TPoint> map, TPoint p1,	TPoint p2) 
			where TPoint : IGridPoint<TPoint>, IVectorPoint<TPoint>
		{
			var numSteps = p1.DistanceFrom(p2);

			var line = new List<TPoint>();

			if (numSteps == 0)
			{
				line.Add(p1);
				return line;
			}

			for (int i = 0; i <= numSteps; i++)
			{
				// With distance 2, the lerp values are 0, 0.5 and 1, giving three samples that
				// include both endpoints.
				float lerpValue = ((float)i) / ((float) numSteps);

				var worldPosition = map[p1] * (1 - lerpValue) + map[p2] * lerpValue;
				var p = map[worldPosition];
				line.Add(p);
			}
			
			return line;
		}
	}
}
