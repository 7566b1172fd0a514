/*
 * Spawns instances from a prefab and takes them back, both by Transform.
 */
using UnityEngine;

namespace Items.Common
{
    public interface IPool
    {
        Transform Spawn(Transform prefab);
        void Despawn(Transform transform);
    }
}
