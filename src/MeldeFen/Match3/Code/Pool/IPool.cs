/*
 * Pool contract where Spawn returns a Transform for a prefab and Despawn takes one back, while
 * recycle bins are added per prefab with a preload count or cleared.
 */
using MeldeFen.Match3.Code.Pool;
using System.Collections.Generic;
using UnityEngine;

namespace MeldeFen.Match3.Code.Pool
{
    public interface IPool
    {
        Transform Transform { get; }

        Transform Spawn(Transform prefab);
        void Despawn(Transform transform);
        void AddRecycleBin(Transform prefab, List<TrashManRecycleBin> recycleBins,
            int preload);
        void ClearRecycleBins(List<TrashManRecycleBin> recycleBins);
    }
}
