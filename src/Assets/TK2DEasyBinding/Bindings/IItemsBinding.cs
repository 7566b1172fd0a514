/*
 * Describes a bound list of items: it exposes its item bindings, lets callers replace the Spawner
 * and Despawner delegates, and inserts an item at an index with a handler and a total.
 */
using Assets.TK2DEasyBinding.Core;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings {
    public interface IItemsBinding {
        List<tk2dItemBinding> ItemBindings { get; }
        Func<GameObject> Spawner { get; set; }
        Action<Transform> Despawner { get; set; }

        tk2dItemBinding InsertItem(
            int index, 
            object item, 
            Action<AllBindings> handler, 
            int total);
    }
}
