// Stand-in for the pooling library's TrashManRecycleBin (global namespace): written from the project's callers.
using UnityEngine;

/// <summary>
/// Tells TrashMan to pool the prefab, with that many inactive instances made up front.
/// </summary>
public class TrashManRecycleBin
{
    public GameObject prefab;

    public int instancesToPreallocate = 1;
}
