// Stand-in for the pooling library's PoolManager (PathologicalGames): written from the project's callers.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        /// <summary>
        /// The pools by name. Asking for a pool that does not exist creates it.
        /// </summary>
        public static readonly PoolDictionary Pools = new PoolDictionary();

        static PoolManager()
        {
            Engine.Resetting += Pools.Clear;
        }
    }

    /// <summary>
    /// The pools by name. A SpawnPool adds itself when it wakes; the indexer creates a pool (a
    /// SpawnPool on a new GameObject of that name) the first time a name is asked for, and again
    /// if the pool's object has been destroyed. Engine.Reset empties it.
    /// </summary>
    public class PoolDictionary : IEnumerable<KeyValuePair<string, SpawnPool>>
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (TryGetValue(poolName, out pool))
                {
                    return pool;
                }

                return Create(poolName);
            }
        }

        public int Count
        {
            get { return pools.Count; }
        }

        /// <summary>
        /// Creates a pool with the name on a new GameObject, replacing any pool of that name.
        /// </summary>
        public SpawnPool Create(string poolName)
        {
            var gameObject = new GameObject(poolName);
            var pool = gameObject.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        /// <summary>
        /// True if a live pool has the name.
        /// </summary>
        public bool ContainsKey(string poolName)
        {
            SpawnPool pool;
            return TryGetValue(poolName, out pool);
        }

        public bool TryGetValue(string poolName, out SpawnPool pool)
        {
            if (pools.TryGetValue(poolName, out pool) && pool != null)
            {
                return true;
            }

            pool = null;
            return false;
        }

        public bool Remove(string poolName)
        {
            return pools.Remove(poolName);
        }

        public void Clear()
        {
            pools.Clear();
        }

        /// <summary>
        /// Adds the pool under its name unless a live pool already has that name.
        /// </summary>
        internal void Register(SpawnPool pool)
        {
            if (!ContainsKey(pool.poolName))
            {
                pools[pool.poolName] = pool;
            }
        }

        public IEnumerator<KeyValuePair<string, SpawnPool>> GetEnumerator()
        {
            return pools.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
