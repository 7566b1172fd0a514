/*
 * Holds two sets of level numbers, Hard and SuperHard, whose ToString reports only the size of
 * each set.
 */
using System;
using System.Collections.Generic;

namespace Json
{
	public class JsonHardLevels
	{
		public HashSet<int> Hard;

		public HashSet<int> SuperHard;

		public override string ToString()
		{
			return string.Format("Hard: {0}, SuperHard: {1}" , Hard.Count, SuperHard.Count);
		}
	}
}
