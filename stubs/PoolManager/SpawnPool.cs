// Stand-in for the pooling library's SpawnPool (PathologicalGames): written from the project's callers.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PathologicalGames
{
    /// <summary>
    /// A pool of instances per prefab. Spawn returns an active instance, a despawned one of the
    /// same prefab when there is one (its local position, rotation and scale set back to the
    /// prefab's), else a new copy of the prefab; it sits under the pool's transform until the
    /// caller moves it. Despawn deactivates the instance (OnDisable runs) and puts it under the
    /// pool's transform for reuse.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>
        /// The name in PoolManager.Pools; the GameObject's name when left empty.
        /// </summary>
        public string poolName = "";

        private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        private readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        private readonly HashSet<Transform> spawned = new HashSet<Transform>();

        private void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = gameObject.name;
            }

            PoolManager.Pools.Register(this);
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, null);
        }

        public Transform Spawn(Transform prefab, Transform parent)
        {
            var instance = Take(prefab, parent);
            instance.localPosition = prefab.localPosition;
            instance.localRotation = prefab.localRotation;
            instance.localScale = prefab.localScale;
            return Activate(instance);
        }

        public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            return Spawn(prefab, position, rotation, null);
        }

        public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation, Transform parent)
        {
            var instance = Take(prefab, parent);
            instance.position = position;
            instance.rotation = rotation;
            instance.localScale = prefab.localScale;
            return Activate(instance);
        }

        /// <summary>
        /// Returns a spawned instance to the pool. An instance that is already despawned or
        /// destroyed is left alone; one spawned by another pool goes back to that pool.
        /// </summary>
        public void Despawn(Transform instance)
        {
            if (instance == null)
            {
                return;
            }

            if (!prefabOf.ContainsKey(instance))
            {
                foreach (var entry in PoolManager.Pools)
                {
                    if (entry.Value != null && entry.Value != this && entry.Value.prefabOf.ContainsKey(instance))
                    {
                        entry.Value.Despawn(instance);
                        return;
                    }
                }

                Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " was not spawned by a pool; it is only deactivated.");
                instance.gameObject.SetActive(false);
                instance.parent = transform;
                return;
            }

            if (!spawned.Remove(instance))
            {
                return;
            }

            instance.gameObject.SetActive(false);
            instance.parent = transform;
            despawned[prefabOf[instance]].Add(instance);
        }

        /// <summary>
        /// True while the instance is out of this pool (spawned and not yet despawned).
        /// </summary>
        public bool IsSpawned(Transform instance)
        {
            return instance != null && spawned.Contains(instance);
        }

        private Transform Take(Transform prefab, Transform parent)
        {
            if (prefab == null)
            {
                throw new ArgumentNullException("prefab");
            }

            var newParent = parent != null ? parent : transform;

            List<Transform> free;
            if (!despawned.TryGetValue(prefab, out free))
            {
                free = new List<Transform>();
                despawned.Add(prefab, free);
            }

            while (free.Count > 0)
            {
                var reused = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
                if (reused != null)
                {
                    reused.parent = newParent;
                    spawned.Add(reused);
                    return reused;
                }

                prefabOf.Remove(reused);
            }

            var instance = Object.Instantiate(prefab, newParent);
            prefabOf[instance] = prefab;
            spawned.Add(instance);
            return instance;
        }

        private static Transform Activate(Transform instance)
        {
            instance.gameObject.SetActive(true);
            return instance;
        }
    }
}
