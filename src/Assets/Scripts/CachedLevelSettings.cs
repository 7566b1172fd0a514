/*
 * Holds random values for one level that are chosen once: a firework index, plus checker numbers
 * and eye pairs that CachedSettings fills per grid point.
 */
using System.Collections.Generic;
using Gamelogic.Grids;
using UnityEngine;

namespace Assets.Scripts
{
    public class CachedLevelSettings
    {
        /// <summary>
        /// With int arguments the upper bound is excluded, so the index is 0 to 3.
        /// </summary>
        public readonly int fireworkNumber = Random.Range(0, 4);
        public readonly Dictionary<RectPoint, int> checkers = new Dictionary<RectPoint, int>();
        public readonly Dictionary<RectPoint, int[]> eyes = new Dictionary<RectPoint, int[]>();
    }
}
