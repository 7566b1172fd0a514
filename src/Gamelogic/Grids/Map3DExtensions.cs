/*
 * Traces a straight line between two grid points on a 3D map by blending their world positions and
 * mapping each blend back to a grid point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gamelogic.Grids
{
	[Version(1,10)]
	public static class Map3DExtensions
	{
		public static List<TPoint> GetLine<TPoint>(this IMap3D<TPoint> map, TPoint p1, TPoint p2)
			where TPoint : IGridPoint<TPoint>, IVectorPoint<TPoint>
		{
			var numSteps = p1.DistanceFrom(p2);

			var line = new List<TPoint>();

			// Returning early here avoids dividing by zero steps below.
			if (numSteps == 0)
			{
				line.Add(p1);
				return line;
			}

			for (int i = 0; i <= numSteps; i++)
			{
				float lerpValue = ((float)i) / ((float)numSteps);

				var p = map[map[p1] * (1 - lerpValue) + map[p2] * lerpValue];
				line.Add(p);
			}

			return line;
		}
	}
}
