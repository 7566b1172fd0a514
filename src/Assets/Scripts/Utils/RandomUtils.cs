using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Utils
{
    public static class RandomUtils
    {
        /// <summary>
        /// Picks one item with a chance in proportion to its weight; items of weight 0 are never
        /// picked unless every weight is 0, when the first item is returned.
        /// </summary>
        public static T Random<T>(this IEnumerable<T> items, Func<T, int> weight)
        {
            var list = items.ToList();
            var total = list.Sum(weight);
            var roll = UnityEngine.Random.Range(0, total);
            foreach (var item in list)
            {
                roll -= weight(item);
                if (roll < 0) return item;
            }
            return list.First();
        }
    }
}
