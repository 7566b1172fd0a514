/*
 * Wraps TrashMan as a pool: Spawn takes an instance of a prefab and parents it under the TrashMan
 * object, Despawn hands it back, and AddRecycleBin records each bin in the caller's list so that
 * ClearRecycleBins can later remove it.
 */
using System.Collections.Generic;
using UnityEngine;


namespace MeldeFen.Match3.Code.Pool {

    class Prime31Pool : IPool {
        Dictionary<string, int>		_spawned = new Dictionary<string, int>();

        public Prime31Pool() {
        }

		public Transform Transform => TrashMan.instance.transform;

        public Transform Spawn(Transform prefab) {
            var transform = TrashMan.spawn(prefab.gameObject).transform;
            transform.parent = TrashMan.instance.transform;
            return transform;
        }

        public void PrintAll() {
            foreach (var kvp in _spawned) {
                Debug.Log(kvp.Key + ": " + kvp.Value);
            }
        }

        public void Despawn(Transform transform) {
            TrashMan.despawn(transform.gameObject);
        }

        public void AddRecycleBin(Transform prefab, List<TrashManRecycleBin> recycleBins, int preload) {
            // A preload of zero or less falls back to 5 instances, so 0 gives 5 while 12 gives 12.
            var recycleBin = new TrashManRecycleBin {
                prefab = prefab.gameObject,
                instancesToPreallocate = preload <= 0 ? 5 : preload
            };
            TrashMan.manageRecycleBin(recycleBin);
            recycleBins.Add(recycleBin);
        }

        public void ClearRecycleBins(List<TrashManRecycleBin> recycleBins) {
            // Returns early when the TrashMan instance is missing or destroyed, and leaves the
            // bins in place.
            if (!TrashMan.instance) {
                return;
            }
            foreach (var recycleBin in recycleBins) {
                TrashMan.removeRecycleBin(recycleBin, true);
            }
        }
    }
}
