using System;
using System.Collections;
using System.Collections.Generic;
using Assets.TK2DEasyBinding.Core;
using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings
{
    /// <summary>
    /// A list: one instance of Prefab per item, made under this object and laid out one Side
    /// apart along Axis (downwards for Y, rightwards for X). With a total above zero the items are
    /// centred as if the list held total items.
    /// </summary>
    public abstract class AbstractItemsBinding : tk2dBinding, IItemsBinding
    {
        public Axis Axis;

        private readonly List<tk2dItemBinding> itemBindings = new List<tk2dItemBinding>();
        private int total;

        protected abstract float ItemWidth { get; }
        protected abstract float ItemHeight { get; }

        public abstract GameObject Prefab { get; }

        protected abstract void ResetScrollableArea();
        protected abstract void IncScrollableAreaLength();

        public List<tk2dItemBinding> ItemBindings
        {
            get { return itemBindings; }
        }

        public Func<GameObject> Spawner { get; set; }
        public Action<Transform> Despawner { get; set; }

        protected float Side
        {
            get { return Axis == Axis.X ? ItemWidth : ItemHeight; }
        }

        protected float ContentLength()
        {
            return Side * itemBindings.Count;
        }

        public override void Init()
        {
        }

        /// <summary>
        /// Replaces the items with one per element of a collection; null only clears.
        /// </summary>
        public override void Set(object value)
        {
            Clear();
            var aItems = value as IEnumerable;
            if (aItems == null)
                return;
            foreach (var aItem in aItems)
                InsertItem(itemBindings.Count, aItem, null, 0);
        }

        /// <summary>
        /// The new item gets the item's fields through EasyBinding.SetItem before handler runs.
        /// </summary>
        public tk2dItemBinding InsertItem(int index, object item, Action<AllBindings> handler, int total)
        {
            var aObject = Spawner != null ? Spawner() : Instantiate(Prefab);
            aObject.transform.SetParent(transform, false);
            aObject.SetActive(true);

            var aItemBinding = new tk2dItemBinding
            {
                Bindings   = new AllBindings(aObject),
                GameObject = aObject.GetComponent<tk2dUILayout>()
            };
            itemBindings.Insert(Mathf.Clamp(index, 0, itemBindings.Count), aItemBinding);
            this.total = total;
            UpdateLayout();

            EasyBinding.SetItem(aItemBinding, item);
            if (handler != null)
                handler(aItemBinding.Bindings);
            return aItemBinding;
        }

        public void RemoveItem(tk2dItemBinding itemBinding)
        {
            if (!itemBindings.Remove(itemBinding))
                return;
            Despawn(itemBinding);
            UpdateLayout();
        }

        public void Clear()
        {
            itemBindings.ForEach(Despawn);
            itemBindings.Clear();
            total = 0;
            ResetScrollableArea();
        }

        /// <summary>
        /// Local position of the item at index in a list laid out for total items.
        /// </summary>
        public Vector3 ItemPosition(int index, int total)
        {
            var aOffset = total > 0 ? index - (total - 1) / 2f : index;
            return Axis == Axis.X
                ? new Vector3(aOffset * Side, 0, 0)
                : new Vector3(0, -aOffset * Side, 0);
        }

        public Vector3 ItemPosition(int index)
        {
            return ItemPosition(index, total);
        }

        private void UpdateLayout()
        {
            for (var i = 0; i < itemBindings.Count; i++)
                itemBindings[i].Bindings.Root.transform.localPosition = ItemPosition(i);
            ResetScrollableArea();
            for (var i = 0; i < itemBindings.Count; i++)
                IncScrollableAreaLength();
        }

        private void Despawn(tk2dItemBinding itemBinding)
        {
            var aObject = itemBinding.Bindings.Root;
            if (Despawner != null)
                Despawner(aObject.transform);
            else
                Destroy(aObject);
        }
    }
}
