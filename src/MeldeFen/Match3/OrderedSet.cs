using System.Collections;
using System.Collections.Generic;

namespace MeldeFen.Match3
{
    /// <summary>
    /// A set that keeps its items in the order they were first added.
    /// </summary>
    public class OrderedSet<T> : ICollection<T>
    {
        private readonly HashSet<T> _set = new HashSet<T>();
        private readonly List<T> _list = new List<T>();

        public int Count
        {
            get { return _list.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// False when the item is already in the set, which keeps its first place.
        /// </summary>
        public bool Add(T item)
        {
            if (!_set.Add(item)) return false;
            _list.Add(item);
            return true;
        }

        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items) Add(item);
        }

        public bool Remove(T item)
        {
            return _set.Remove(item) && _list.Remove(item);
        }

        public bool Contains(T item)
        {
            return _set.Contains(item);
        }

        public void Clear()
        {
            _set.Clear();
            _list.Clear();
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
