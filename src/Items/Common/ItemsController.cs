using System.Collections.Generic;
using UnityEngine;

namespace Items.Common
{
    /// <summary>
    /// A list of rows made from one prefab under this object, laid out one row's layout size apart
    /// along Layout: rightwards or downwards, the other way when Inverse, centred on this object
    /// when Center. Rows come from the pool when one is given, else Instantiate and Destroy.
    /// </summary>
    public class ItemsController<T> : MonoBehaviour where T : ItemController
    {
        public T Prefab;
        public ItemsLayout Layout;
        public ItemsDirection Direction;
        public ItemsAlignment Alignment;

        private readonly List<T> _items = new List<T>();

        public List<T> Items
        {
            get { return _items; }
        }

        public T AddOne(IPool pool = null)
        {
            var item = pool != null ? pool.Spawn(Prefab.transform).GetComponent<T>() : Instantiate(Prefab);
            return AddInstance(item);
        }

        /// <summary>
        /// Takes a row made elsewhere into the list and returns it.
        /// </summary>
        public T AddInstance(T item)
        {
            item.transform.SetParent(transform, false);
            item.gameObject.SetActive(true);
            _items.Add(item);
            UpdateLayout();
            return item;
        }

        public void Remove(T item)
        {
            if (!_items.Remove(item))
                return;
            Destroy(item.gameObject);
            UpdateLayout();
        }

        public void Clear(IPool pool = null)
        {
            foreach (var item in _items)
            {
                if (pool != null)
                    pool.Despawn(item.transform);
                else
                    Destroy(item.gameObject);
            }
            _items.Clear();
        }

        private void UpdateLayout()
        {
            var size = Prefab.Layout.GetMaxBounds() - Prefab.Layout.GetMinBounds();
            var sign = Direction == ItemsDirection.Inverse ? -1 : 1;
            for (var i = 0; i < _items.Count; i++)
            {
                var offset = sign * (Alignment == ItemsAlignment.Center ? i - (_items.Count - 1) / 2f : i);
                _items[i].transform.localPosition = Layout == ItemsLayout.Horizontal
                    ? new Vector3(offset * size.x, 0, 0)
                    : new Vector3(0, -offset * size.y, 0);
            }
        }
    }
}
