/*
 * Declares binding calls that each name their target with an Expression<Func<T>> lambda rather
 * than a plain string. Single-target calls set text, floats, colors, sprites, visibility and click
 * actions. Item calls manage a bound collection: they add, insert, remove, update, find and count
 * items, and they map items to positions, GameObjects and transforms. SetItemsSpawner supplies the
 * prefab together with the create and destroy delegates for item objects.
 */
using Assets.TK2DEasyBinding.Bindings;
using System;
using System.Linq.Expressions;
using UnityEngine;

namespace Assets.TK2DEasyBinding.Core {
    public interface IBinding {
        /// <summary>
        /// Value setters for one target; SetSprite takes the sprite as a string.
        /// </summary>
        void SetText<T>(Expression<Func<T>> propertyExpression, string value);
        void SetFloat<T>(Expression<Func<T>> propertyExpression, float value);
        void SetColor<T>(Expression<Func<T>> propertyExpression, Color value);

        void SetSprite<T>(Expression<Func<T>> propertyExpression, string value);

        /// <summary>
        /// Open and Close take only the target expression, while SetVisible takes the visibility as
        /// a bool.
        /// </summary>
        void Open<T>(Expression<Func<T>> propertyExpression);
        void Close<T>(Expression<Func<T>> propertyExpression);
        void SetVisible<T>(Expression<Func<T>> propertyExpression, bool isVisible);

        void SetOnClick<T>(Expression<Func<T>> propertyExpression, Action action);

        /// <summary>
        /// Two AddItem overloads: one returns the new tk2dItemBinding, the other also takes a total
        /// and returns nothing.
        /// </summary>
        tk2dItemBinding AddItem<T, ItemType>(
            Expression<Func<T>> itemsPathExpression, 
            ItemType item);
        void AddItem<T, ItemType>(
            Expression<Func<T>> itemsPathExpression,  
            int total,
            ItemType item);
        void RemoveItem<T, ItemType>(
            Expression<Func<T>> itemsPathExpression,
            ItemType item);
        /// <summary>
        /// Takes the item prefab plus a spawner and a despawner with the same delegate types as
        /// IItemsBinding's Spawner and Despawner.
        /// </summary>
        void SetItemsSpawner(GameObject prefabItem,
            Func<GameObject> spawner, Action<Transform> despawner);
        /// <summary>
        /// total defaults to 0 and handler to null, so a caller can insert with only the path,
        /// index and item.
        /// </summary>
        tk2dItemBinding InsertItem<T, ItemType>(
            Expression<Func<T>> itemsPathExpression, 
            int index, 
            ItemType item,
            int total = 0, 
            Action<AllBindings> handler = null);
        void RestoreItemPosition<T, ItemType>(
            Expression<Func<T>> itemsPathExpression,
            ItemType item);
        /// <summary>
        /// Local and global positions of an existing item; the two methods after these take no
        /// item, and only the virtual form takes an index and a total.
        /// </summary>
        Vector3 GetItemLocalPosition<T, ItemType>(
            Expression<Func<T>> itemsPathExpression,
            ItemType item);
        Vector3 GetItemGlobalPosition<T, ItemType>(
            Expression<Func<T>> itemsPathExpression,
            ItemType item);
        Vector3 GetNewItemGlobalPosition<T>(Expression<Func<T>> itemsPathExpression);
        Vector3 GetVirtualItemGlobalPosition<T>(
            Expression<Func<T>> itemsPathExpression,
            int index,
            int total);
        int IndexOfItem<T, ItemType>(
                Expression<Func<T>> itemsPathExpression,
                ItemType item);
        /// <summary>
        /// Clear takes only the collection path.
        /// </summary>
        void Clear<T>(Expression<Func<T>> itemsPathExpression);

        /// <summary>
        /// Lookups from an expression to its GameObject, tk2dBinding or Transform.
        /// </summary>
        GameObject GameObject<T>(Expression<Func<T>> propertyExpression);
        tk2dBinding GetBinding<T>(Expression<Func<T>> propertyExpression);
        Transform Transform<T>(Expression<Func<T>> propertyExpression);
        /// <summary>
        /// inItemPath is a plain string, unlike the expression paths used everywhere else here.
        /// </summary>
        Transform GetBindingObjectOfItem<T, ItemType>(
                Expression<Func<T>> itemsPathExpression,
                ItemType item,
                string inItemPath);
        GameObject GetItemObject<T, ItemType>(
            Expression<Func<T>> propertyExpression,
            ItemType item);
        Transform GetItemTransform<T, ItemType>(
            Expression<Func<T>> propertyExpression,
            ItemType item);
        /// <summary>
        /// Index-based lookups return the item's GameObject, the item itself as object, or its
        /// Transform; GetItemsCount returns the count as an int.
        /// </summary>
        GameObject GetItemObjectByIndex<T>(Expression<Func<T>> propertyExpression, int index);
        object GetItemByIndex<T>(Expression<Func<T>> propertyExpression, int index);
        Transform GetItemTransformByIndex<T>(Expression<Func<T>> propertyExpression, int index);
        int GetItemsCount<T>(Expression<Func<T>> propertyExpression);
        void UpdateItem<T, ItemType>(Expression<Func<T>> propertyExpression, ItemType item);
        /// <summary>
        /// FindItem takes a predicate over object and returns the match as object.
        /// </summary>
        object FindItem<T>(
                Expression<Func<T>> propertyExpression,
                Func<object, bool> func);
        /// <summary>
        /// Value and HasBinding take Expression&lt;Func&lt;object&gt;&gt; instead of a generic T;
        /// Value lets the caller choose ReturnType.
        /// </summary>
        ReturnType Value<ReturnType>(Expression<Func<object>> propertyExpression);
        bool HasBinding(Expression<Func<object>> propertyExpression);
        void SetOnClickOnce<T>(Expression<Func<T>> propertyExpression, Action action);
    }
}
