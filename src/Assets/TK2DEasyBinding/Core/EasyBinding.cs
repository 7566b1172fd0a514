/*
 * Each setter turns its lambda into a path with PathOf, finds the binding through Find and hands
 * the value to SetAll. List methods go through Items, and an item's row is found by comparing with
 * Equals against the object stored when it was inserted. A missing binding is logged by Find and
 * then gives null, -1, 0 or default, or does nothing. The ByIndex and position methods use the
 * list without a check, so it must exist. The roots list is the shared state: AddRoot and Refresh
 * rebuild an AllBindings per root object, and Find triggers Refresh on a miss, so bindings made
 * later are still found.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Assets.TK2DEasyBinding.Bindings;
using UnityEngine;

namespace Assets.TK2DEasyBinding.Core
{
    /// <summary>
    /// Finds bindings by Path under its roots: the ones given to AddRoot, its own object and every
    /// object marked with EasyBindingRoot. () => MessageView.Click names the path
    /// "MessageView.Click".
    /// </summary>
    public class EasyBinding : EasySingleton<EasyBinding>, IBinding
    {
        /// <summary>
        /// One AllBindings per root object; a destroyed root reads Root == null under Unity's null
        /// comparison and is skipped or pruned.
        /// </summary>
        private readonly List<AllBindings> roots = new List<AllBindings>();

        /// <summary>
        /// Adding a root again looks through it again for bindings added since.
        /// </summary>
        public void AddRoot(GameObject root)
        {
            // Destroyed roots are dropped before this root is searched for.
            roots.RemoveAll(aRoot => aRoot.Root == null);
            var aIndex = roots.FindIndex(aRoot => aRoot.Root == root);
            // A new root is appended, so when two roots hold the same path, FindInRoots returns
            // the binding of the one added earlier.
            if (aIndex < 0)
                roots.Add(new AllBindings(root));
            else
                roots[aIndex] = new AllBindings(root);
        }

        /// <summary>
        /// Copies the item's public fields to the item's bindings of the same Path; a null item
        /// changes nothing.
        /// </summary>
        public static void SetItem(tk2dItemBinding itemBinding, object item)
        {
            if (item == null)
                return;
            // Item is stored even when no field matches, because ItemBinding later finds the row
            // by comparing with it.
            itemBinding.Item = item;
            // Only public instance fields are copied, not properties; for example, a LevelItem's
            // Text field goes to the row binding whose Path is "Text".
            foreach (var aField in item.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var aBinding = itemBinding.Bindings.Get(aField.Name);
                if (aBinding != null)
                    aBinding.SetAll(aField.GetValue(item));
            }
        }

        /// <summary>
        /// All typed setters pass their value to Set unchanged; the binding's SetAll decides how to
        /// apply it, and SetOnClickOnce stores its action just as SetOnClick does.
        /// </summary>
        public void SetText<T>(Expression<Func<T>> propertyExpression, string value)
        {
            Set(propertyExpression, value);
        }

        public void SetFloat<T>(Expression<Func<T>> propertyExpression, float value)
        {
            Set(propertyExpression, value);
        }

        public void SetColor<T>(Expression<Func<T>> propertyExpression, Color value)
        {
            Set(propertyExpression, value);
        }

        public void SetSprite<T>(Expression<Func<T>> propertyExpression, string value)
        {
            Set(propertyExpression, value);
        }

        /// <summary>
        /// Open and Close set true and false on the path, the same as SetVisible.
        /// </summary>
        public void Open<T>(Expression<Func<T>> propertyExpression)
        {
            Set(propertyExpression, true);
        }

        public void Close<T>(Expression<Func<T>> propertyExpression)
        {
            Set(propertyExpression, false);
        }

        public void SetVisible<T>(Expression<Func<T>> propertyExpression, bool isVisible)
        {
            Set(propertyExpression, isVisible);
        }

        public void SetOnClick<T>(Expression<Func<T>> propertyExpression, Action action)
        {
            Set(propertyExpression, action);
        }

        public void SetOnClickOnce<T>(Expression<Func<T>> propertyExpression, Action action)
        {
            Set(propertyExpression, action);
        }

        public tk2dItemBinding AddItem<T, ItemType>(Expression<Func<T>> itemsPathExpression, ItemType item)
        {
            var aItems = Items(itemsPathExpression);
            // Appended with total 0, so ItemPosition uses the bare index and rows run from the
            // list's origin without centring.
            return aItems == null ? null : aItems.InsertItem(aItems.ItemBindings.Count, item, null, 0);
        }

        /// <summary>
        /// With total 3, items 0, 1 and 2 get offsets -1, 0 and +1 Side, so they are centred on the
        /// list.
        /// </summary>
        public void AddItem<T, ItemType>(Expression<Func<T>> itemsPathExpression, int total, ItemType item)
        {
            var aItems = Items(itemsPathExpression);
            if (aItems != null)
                aItems.InsertItem(aItems.ItemBindings.Count, item, null, total);
        }

        public tk2dItemBinding InsertItem<T, ItemType>(
            Expression<Func<T>> itemsPathExpression,
            int index,
            ItemType item,
            int total = 0,
            Action<AllBindings> handler = null)
        {
            var aItems = Items(itemsPathExpression);
            // InsertItem clamps the index, so -1 inserts at the front and an index past the end
            // appends.
            return aItems == null ? null : aItems.InsertItem(index, item, handler, total);
        }

        public void RemoveItem<T, ItemType>(Expression<Func<T>> itemsPathExpression, ItemType item)
        {
            var aItems = Items(itemsPathExpression);
            // Rows are matched by Equals, so with several equal items only the first is removed.
            var aItemBinding = ItemBinding(aItems, item);
            if (aItemBinding != null)
                aItems.RemoveItem(aItemBinding);
        }

        public void UpdateItem<T, ItemType>(Expression<Func<T>> propertyExpression, ItemType item)
        {
            var aItemBinding = ItemBinding(Items(propertyExpression), item);
            // Copies the fields again onto the existing row; its place in the list stays the same.
            if (aItemBinding != null)
                SetItem(aItemBinding, item);
        }

        public void Clear<T>(Expression<Func<T>> itemsPathExpression)
        {
            var aItems = Items(itemsPathExpression);
            if (aItems != null)
                aItems.Clear();
        }

        /// <summary>
        /// Applies to the lists of the roots whose Prefab is prefabItem.
        /// </summary>
        public void SetItemsSpawner(GameObject prefabItem, Func<GameObject> spawner, Action<Transform> despawner)
        {
            // Only roots registered now are searched, inactive lists included; lists in roots
            // added later keep Instantiate and Destroy.
            foreach (var aRoot in roots)
            {
                if (aRoot.Root == null)
                    continue;
                foreach (var aItems in aRoot.Root.GetComponentsInChildren<AbstractItemsBinding>(true))
                {
                    if (aItems.Prefab != prefabItem)
                        continue;
                    aItems.Spawner   = spawner;
                    aItems.Despawner = despawner;
                }
            }
        }

        public void RestoreItemPosition<T, ItemType>(Expression<Func<T>> itemsPathExpression, ItemType item)
        {
            var aItems = Items(itemsPathExpression);
            var aItemBinding = ItemBinding(aItems, item);
            // Puts the row back at the slot its index gives under the list's current total, after
            // something has moved it.
            if (aItemBinding != null)
                aItemBinding.Bindings.Root.transform.localPosition =
                    aItems.ItemPosition(aItems.ItemBindings.IndexOf(aItemBinding));
        }

        public Vector3 GetItemLocalPosition<T, ItemType>(Expression<Func<T>> itemsPathExpression, ItemType item)
        {
            // The item must be in the list: on a miss GetItemTransform gives null and this line
            // dereferences it.
            return GetItemTransform(itemsPathExpression, item).localPosition;
        }

        public Vector3 GetItemGlobalPosition<T, ItemType>(Expression<Func<T>> itemsPathExpression, ItemType item)
        {
            return GetItemTransform(itemsPathExpression, item).position;
        }

        public Vector3 GetNewItemGlobalPosition<T>(Expression<Func<T>> itemsPathExpression)
        {
            var aItems = Items(itemsPathExpression);
            // Where the next appended row would go: the slot at index Count under the current
            // total, converted to world space.
            return aItems.transform.TransformPoint(aItems.ItemPosition(aItems.ItemBindings.Count));
        }

        public Vector3 GetVirtualItemGlobalPosition<T>(Expression<Func<T>> itemsPathExpression, int index, int total)
        {
            var aItems = Items(itemsPathExpression);
            // For a list not yet filled: for example, index 1 of total 3 is local zero, the list's
            // own position.
            return aItems.transform.TransformPoint(aItems.ItemPosition(index, total));
        }

        /// <summary>
        /// -1 when the list has no such item.
        /// </summary>
        public int IndexOfItem<T, ItemType>(Expression<Func<T>> itemsPathExpression, ItemType item)
        {
            var aItems = Items(itemsPathExpression);
            // With no matching row, ItemBinding gives null and IndexOf on it gives -1.
            return aItems == null ? -1 : aItems.ItemBindings.IndexOf(ItemBinding(aItems, item));
        }

        public GameObject GameObject<T>(Expression<Func<T>> propertyExpression)
        {
            var aBinding = Find(propertyExpression);
            return aBinding == null ? null : aBinding.gameObject;
        }

        public Transform Transform<T>(Expression<Func<T>> propertyExpression)
        {
            var aBinding = Find(propertyExpression);
            return aBinding == null ? null : aBinding.transform;
        }

        public tk2dBinding GetBinding<T>(Expression<Func<T>> propertyExpression)
        {
            return Find(propertyExpression);
        }

        /// <summary>
        /// inItemPath is the Path of a binding inside the item.
        /// </summary>
        public Transform GetBindingObjectOfItem<T, ItemType>(
            Expression<Func<T>> itemsPathExpression,
            ItemType item,
            string inItemPath)
        {
            var aItemBinding = ItemBinding(Items(itemsPathExpression), item);
            var aBinding = aItemBinding == null ? null : aItemBinding.Bindings.Get(inItemPath);
            return aBinding == null ? null : aBinding.transform;
        }

        public GameObject GetItemObject<T, ItemType>(Expression<Func<T>> propertyExpression, ItemType item)
        {
            var aItemBinding = ItemBinding(Items(propertyExpression), item);
            return aItemBinding == null ? null : aItemBinding.Bindings.Root;
        }

        public Transform GetItemTransform<T, ItemType>(Expression<Func<T>> propertyExpression, ItemType item)
        {
            var aObject = GetItemObject(propertyExpression, item);
            return aObject == null ? null : aObject.transform;
        }

        public GameObject GetItemObjectByIndex<T>(Expression<Func<T>> propertyExpression, int index)
        {
            // The list must exist and the index be in range, or this throws.
            return Items(propertyExpression).ItemBindings[index].Bindings.Root;
        }

        public object GetItemByIndex<T>(Expression<Func<T>> propertyExpression, int index)
        {
            return Items(propertyExpression).ItemBindings[index].Item;
        }

        public Transform GetItemTransformByIndex<T>(Expression<Func<T>> propertyExpression, int index)
        {
            return GetItemObjectByIndex(propertyExpression, index).transform;
        }

        public int GetItemsCount<T>(Expression<Func<T>> propertyExpression)
        {
            var aItems = Items(propertyExpression);
            return aItems == null ? 0 : aItems.ItemBindings.Count;
        }

        /// <summary>
        /// The first item for which func returns true, or null.
        /// </summary>
        public object FindItem<T>(Expression<Func<T>> propertyExpression, Func<object, bool> func)
        {
            var aItems = Items(propertyExpression);
            if (aItems == null)
                return null;
            // func gets the stored item, which is the object given at insertion.
            var aItemBinding = aItems.ItemBindings.Find(aBinding => func(aBinding.Item));
            return aItemBinding == null ? null : aItemBinding.Item;
        }

        /// <summary>
        /// The default of ReturnType when there is no such binding.
        /// </summary>
        public ReturnType Value<ReturnType>(Expression<Func<object>> propertyExpression)
        {
            var aBinding = Find(propertyExpression);
            // The boxed value is cast directly, so it must be of ReturnType or the cast throws.
            return aBinding == null ? default(ReturnType) : (ReturnType) aBinding.Value();
        }

        public bool HasBinding(Expression<Func<object>> propertyExpression)
        {
            // Uses the string overload, so a missing path gives false without logging an error.
            return Find(PathOf(propertyExpression)) != null;
        }

        private void Set(LambdaExpression propertyExpression, object value)
        {
            var aBinding = Find(propertyExpression);
            // A missing path changes nothing beyond the error Find logs.
            if (aBinding != null)
                aBinding.SetAll(value);
        }

        private AbstractItemsBinding Items(LambdaExpression itemsPathExpression)
        {
            var aBinding = Find(itemsPathExpression);
            var aItems = aBinding as AbstractItemsBinding;
            // A path on a non-list binding is logged and gives null, so callers treat it like a
            // missing list.
            if (aBinding != null && aItems == null)
                Debug.LogError("The binding " + aBinding.Path + " is not a list.");
            return aItems;
        }

        private static tk2dItemBinding ItemBinding(AbstractItemsBinding items, object item)
        {
            // Equals copes with a null item, and boxed value types compare by value.
            return items == null ? null : items.ItemBindings.Find(aBinding => Equals(aBinding.Item, item));
        }

        /// <summary>
        /// Logs an error when no root holds the path.
        /// </summary>
        private tk2dBinding Find(LambdaExpression propertyExpression)
        {
            var aPath = PathOf(propertyExpression);
            var aBinding = Find(aPath);
            // Logged only after the refresh inside Find(string) has also missed.
            if (aBinding == null)
                Debug.LogError("No binding for " + aPath + ".");
            return aBinding;
        }

        /// <summary>
        /// On a miss the roots are looked through again, since views may have been made or
        /// loaded since they were added.
        /// </summary>
        private tk2dBinding Find(string path)
        {
            var aBinding = FindInRoots(path);
            if (aBinding != null)
                return aBinding;
            // Every miss does a full Refresh, including a FindObjectsOfType scan, before the
            // second search.
            Refresh();
            return FindInRoots(path);
        }

        private tk2dBinding FindInRoots(string path)
        {
            foreach (var aRoot in roots)
            {
                if (aRoot.Root == null)
                    continue;
                var aBinding = aRoot.Get(path);
                if (aBinding != null)
                    return aBinding;
            }
            return null;
        }

        private void Refresh()
        {
            var aObjects = new List<GameObject>();
            // Existing roots come first, then this object, then the marked objects, so earlier
            // roots keep precedence in FindInRoots.
            roots.ForEach(aRoot => aObjects.Add(aRoot.Root));
            aObjects.Add(gameObject);
            foreach (var aMarker in FindObjectsOfType<EasyBindingRoot>())
                aObjects.Add(aMarker.gameObject);

            // Cleared and rebuilt: destroyed objects are skipped by the null check and repeats by
            // the FindIndex check.
            roots.Clear();
            foreach (var aObject in aObjects)
            {
                // A fresh AllBindings for a known root does not run Init again, since AllBindings
                // keeps a static set of the bindings it has initialised.
                if (aObject != null && roots.FindIndex(aRoot => aRoot.Root == aObject) < 0)
                    roots.Add(new AllBindings(aObject));
            }
        }

        /// <summary>
        /// () => MessageView.Click gives "MessageView.Click": the name of the type declaring the
        /// member, a dot and the member's name.
        /// </summary>
        private static string PathOf(LambdaExpression propertyExpression)
        {
            var aBody = propertyExpression.Body;
            var aConvert = aBody as UnaryExpression;
            // A lambda over a value-type member returned as object wraps the member in a Convert
            // node, which is unwrapped here.
            if (aConvert != null)
                aBody = aConvert.Operand;
            var aMember = aBody as MemberExpression;
            if (aMember == null)
                throw new ArgumentException("Not a member expression: " + propertyExpression);
            // Only the declaring type's simple name is used, without its namespace, so types with
            // the same name share paths.
            return aMember.Member.DeclaringType.Name + "." + aMember.Member.Name;
        }
    }
}
