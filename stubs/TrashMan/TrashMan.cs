// Stand-in for the pooling library's TrashMan (global namespace): written from the project's callers.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Pools game objects by prefab, one recycle bin a prefab. spawn returns an active instance, a
/// despawned one when the bin has one, else a new copy of the prefab (spawning a prefab that
/// has no bin makes a bin for it); instances live under TrashMan's transform. despawn
/// deactivates the instance (OnDisable runs) and keeps it for reuse; an object that no bin
/// made is destroyed instead.
/// </summary>
public class TrashMan : MonoBehaviour
{
    private static TrashMan current;

    private readonly Dictionary<GameObject, TrashManRecycleBin> binOfPrefab = new Dictionary<GameObject, TrashManRecycleBin>();
    private readonly Dictionary<TrashManRecycleBin, List<GameObject>> pooled = new Dictionary<TrashManRecycleBin, List<GameObject>>();
    private readonly Dictionary<GameObject, TrashManRecycleBin> binOfInstance = new Dictionary<GameObject, TrashManRecycleBin>();
    private readonly HashSet<GameObject> spawned = new HashSet<GameObject>();

    /// <summary>
    /// The TrashMan of the scene; one is made on a new GameObject when the scene has none.
    /// </summary>
    public static TrashMan instance
    {
        get
        {
            if ((Object)current == null)
            {
                current = FindObjectOfType<TrashMan>();
            }

            if ((Object)current == null)
            {
                current = new GameObject("TrashMan").AddComponent<TrashMan>();
            }

            return current;
        }
    }

    private void Awake()
    {
        if ((Object)current == null)
        {
            current = this;
        }
    }

    /// <summary>
    /// Starts pooling the bin's prefab and makes instancesToPreallocate inactive instances. A
    /// second bin for a prefab that already has one is ignored.
    /// </summary>
    public static void manageRecycleBin(TrashManRecycleBin recycleBin)
    {
        instance.AddBin(recycleBin);
    }

    /// <summary>
    /// Stops pooling the bin's prefab. With shouldDestroyAllManagedObjects its inactive instances
    /// are destroyed; instances in use stay, and are destroyed when they are despawned.
    /// </summary>
    public static void removeRecycleBin(TrashManRecycleBin recycleBin, bool shouldDestroyAllManagedObjects = true)
    {
        instance.RemoveBin(recycleBin, shouldDestroyAllManagedObjects);
    }

    public static GameObject spawn(GameObject go, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
    {
        return instance.Spawn(go, position, rotation);
    }

    public static void despawn(GameObject go)
    {
        instance.Despawn(go);
    }

    private void AddBin(TrashManRecycleBin recycleBin)
    {
        if (recycleBin == null || recycleBin.prefab == null)
        {
            throw new ArgumentException("A recycle bin needs a prefab.");
        }

        TrashManRecycleBin existing;
        if (binOfPrefab.TryGetValue(recycleBin.prefab, out existing))
        {
            if (existing != recycleBin)
            {
                Debug.LogWarning("TrashMan: " + recycleBin.prefab.name + " already has a recycle bin.");
            }

            return;
        }

        binOfPrefab.Add(recycleBin.prefab, recycleBin);
        var free = new List<GameObject>();
        pooled.Add(recycleBin, free);

        for (int i = 0; i < recycleBin.instancesToPreallocate; i++)
        {
            var made = Make(recycleBin);
            made.SetActive(false);
            free.Add(made);
        }
    }

    private void RemoveBin(TrashManRecycleBin recycleBin, bool destroyObjects)
    {
        if (recycleBin == null || recycleBin.prefab == null)
        {
            return;
        }

        TrashManRecycleBin registered;
        if (!binOfPrefab.TryGetValue(recycleBin.prefab, out registered) || registered != recycleBin)
        {
            return;
        }

        binOfPrefab.Remove(recycleBin.prefab);
        foreach (var free in pooled[recycleBin])
        {
            binOfInstance.Remove(free);
            if (destroyObjects && free != null)
            {
                Destroy(free);
            }
        }

        pooled.Remove(recycleBin);
    }

    private GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (prefab == null)
        {
            throw new ArgumentNullException("go");
        }

        TrashManRecycleBin bin;
        if (!binOfPrefab.TryGetValue(prefab, out bin))
        {
            bin = new TrashManRecycleBin { prefab = prefab, instancesToPreallocate = 0 };
            AddBin(bin);
        }

        GameObject result = null;
        var free = pooled[bin];
        while (free.Count > 0 && result == null)
        {
            result = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
        }

        if (result == null)
        {
            result = Make(bin);
        }

        result.transform.position = position;
        result.transform.rotation = rotation.Equals(default(Quaternion)) ? Quaternion.identity : rotation;
        spawned.Add(result);
        result.SetActive(true);
        return result;
    }

    private void Despawn(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        TrashManRecycleBin bin;
        if (!binOfInstance.TryGetValue(go, out bin) || !pooled.ContainsKey(bin))
        {
            binOfInstance.Remove(go);
            spawned.Remove(go);
            Destroy(go);
            return;
        }

        if (!spawned.Remove(go))
        {
            return;
        }

        go.SetActive(false);
        go.transform.parent = transform;
        pooled[bin].Add(go);
    }

    private GameObject Make(TrashManRecycleBin bin)
    {
        var made = Object.Instantiate(bin.prefab, transform);
        binOfInstance[made] = bin;
        return made;
    }
}
