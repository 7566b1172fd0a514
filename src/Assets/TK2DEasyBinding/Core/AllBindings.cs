using System.Collections.Generic;
using Assets.TK2DEasyBinding.Bindings;
using UnityEngine;

namespace Assets.TK2DEasyBinding.Core
{
    /// <summary>
    /// The bindings under one object by Path. The items of a list below it are left to the list.
    /// Bindings sharing a Path are added to the first one, so SetAll on it sets them all.
    /// </summary>
    public class AllBindings
    {
        // Init subscribes to events, so each binding is initialised once whoever finds it.
        private static readonly HashSet<tk2dBinding> initialized = new HashSet<tk2dBinding>();

        private readonly Dictionary<string, tk2dBinding> bindings = new Dictionary<string, tk2dBinding>();

        public AllBindings(GameObject root)
        {
            Root = root;
            initialized.RemoveWhere(binding => binding == null);

            var aFound = new List<tk2dBinding>();
            Collect(root.transform, aFound);
            // Bindings seen before keep the first of them as the one the others were added to.
            foreach (var aBinding in aFound)
            {
                if (initialized.Contains(aBinding) && !bindings.ContainsKey(aBinding.Path))
                    bindings.Add(aBinding.Path, aBinding);
            }
            foreach (var aBinding in aFound)
            {
                if (!initialized.Add(aBinding))
                    continue;
                aBinding.Init();
                tk2dBinding aFirst;
                if (bindings.TryGetValue(aBinding.Path, out aFirst))
                    aFirst.Add(aBinding);
                else
                    bindings.Add(aBinding.Path, aBinding);
            }
        }

        public GameObject Root { get; private set; }

        /// <summary>
        /// Null when no live binding has this Path.
        /// </summary>
        public tk2dBinding Get(string path)
        {
            tk2dBinding aBinding;
            if (path == null || !bindings.TryGetValue(path, out aBinding) || aBinding == null)
                return null;
            return aBinding;
        }

        private static void Collect(Transform parent, List<tk2dBinding> found)
        {
            var aIsList = false;
            foreach (var aBinding in parent.GetComponents<tk2dBinding>())
            {
                aIsList |= aBinding is AbstractItemsBinding;
                if (!string.IsNullOrEmpty(aBinding.Path))
                    found.Add(aBinding);
            }
            if (aIsList)
                return;
            for (var i = 0; i < parent.childCount; i++)
                Collect(parent.GetChild(i), found);
        }
    }
}
