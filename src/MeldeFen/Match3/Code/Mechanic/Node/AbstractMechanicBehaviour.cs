/*
 * Registers prefabs with the shared pool and keeps the recycle bins it adds in a private list, so
 * ClearRecycleBins releases the bins this behaviour added.
 */
using System.Collections.Generic;
using Gamelogic.Extensions;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class AbstractMechanicBehaviour : MonoBehaviour
    {
        private readonly List<TrashManRecycleBin> _recycleBins = new List<TrashManRecycleBin>();

        protected void AddRecycleBin(object obj, int preload = 0)
        {
            // A Transform is used as is and a MonoBehaviour contributes its transform; anything
            // else is cast to a sequence of Transforms with one bin per entry, and a type that is
            // none of these makes the cast throw InvalidCastException.
            var transform = obj as Transform;
            if (transform == null)
            {
                var behaviour = obj as MonoBehaviour;
                if (behaviour != null) transform = behaviour.transform;
            }
            if (transform != null)
            {
                AddTransformRecycleBin(transform, preload);
            }
            else
            {
                AddArrayRecycleBin((IEnumerable<Transform>)obj, preload);
            }
        }

        private void AddTransformRecycleBin(Transform prefab, int preload)
        {
            M3Core.Instance.Pool.AddRecycleBin(prefab, _recycleBins, preload);
        }

        private void AddArrayRecycleBin(IEnumerable<Transform> prefabs, int preload)
        {
            foreach (var prefab in prefabs)
            {
                AddTransformRecycleBin(prefab, preload);
            }
        }

        public void ClearRecycleBins()
        {
            M3Core.Instance.Pool.ClearRecycleBins(_recycleBins);
        }
    }
}
