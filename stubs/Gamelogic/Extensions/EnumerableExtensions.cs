// Stand-in for the extensions library's collection extensions (Gamelogic.Extensions): written from the project's callers.
// They sit in the global namespace: some callers use them without importing
// Gamelogic.Extensions, and a second copy there would make every call ambiguous.
// MinBy and MaxBy are left to System.Linq.
using System;
using System.Collections.Generic;

public static class EnumerableExtensions
{
    public static bool IsEmpty<T>(this ICollection<T> collection)
    {
        return collection.Count == 0;
    }

    public static bool IsEmpty<T>(this IEnumerable<T> source)
    {
        using (var enumerator = source.GetEnumerator())
        {
            return !enumerator.MoveNext();
        }
    }

    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        foreach (var item in items)
        {
            collection.Add(item);
        }
    }

    /// <summary>
    /// Shuffles the list in place (Fisher-Yates) with UnityEngine.Random, so a seeded Random
    /// gives the same order.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            var item = list[i];
            list[i] = list[j];
            list[j] = item;
        }
    }

    /// <summary>
    /// An item picked with UnityEngine.Random; an empty sequence throws.
    /// </summary>
    public static T RandomItem<T>(this IEnumerable<T> source)
    {
        var list = source as IList<T> ?? new List<T>(source);
        if (list.Count == 0)
        {
            throw new InvalidOperationException("RandomItem needs at least one item.");
        }

        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
