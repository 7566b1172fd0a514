/*
 * Caches random level decorations by level name, so repeated queries for the same level and grid
 * point return the same values for as long as the static dictionary lives. Each getter creates the
 * level entry on first use, then fills and reads its own per-point table.
 */
using System.Collections.Generic;
using Gamelogic.Grids;
using UnityEngine;

namespace Assets.Scripts
{
    public static class CachedSettings
    {
        public static Dictionary<string, CachedLevelSettings> levels = new Dictionary<string, CachedLevelSettings>();
        public static int GetFireworkNumber(string levelName)
        {
            if(!levels.ContainsKey(levelName))
                levels.Add(levelName, new CachedLevelSettings());

            return levels[levelName].fireworkNumber;
        }

        public static int GetCheckerNumber(string levelName, RectPoint point)
        {
            if(!levels.ContainsKey(levelName))
                levels.Add(levelName, new CachedLevelSettings());
            
            var number = levels[levelName].checkers;

            // A point's number is drawn only the first time it is asked for; the int range gives 1
            // to 4.
            if(!number.ContainsKey(point))
                number.Add(point, Random.Range(1, 5));

            return number[point];
        }
        
        public static int[] GetEyesValues(string levelName, RectPoint point)
        {
            if(!levels.ContainsKey(levelName))
                levels.Add(levelName, new CachedLevelSettings());
            
            var eyes = levels[levelName].eyes;

            if (!eyes.ContainsKey(point))
            {
                // a and b are each 1 or 2, but a of 2 forces b to 1, so the only pairs are {1,1},
                // {1,2} and {2,1}.
                var a = Random.Range(1, 3);
                var b = a == 1 ? Random.Range(1, 3) : 1;
                eyes.Add(point, new int[]{a, b});
            }
            
            return eyes[point];
        }
    }
}
