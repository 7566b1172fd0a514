using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using Assets.TK2DEasyBinding.Core;
using Assets.TK2DEasyBinding.Bindings;

namespace MeldeFen.TK2DEasyBinding.Extensions
{
    /// <summary>
    /// Data bound to one list item: label text, click callback and checked state.
    /// </summary>
    public class ValueItem
    {
        public string Value;
        public Action<tk2dOnClickBinding> OnClick;
        public bool IsChecked;
    }

	/// <summary>
	/// LibWrappedItems can be used to manage items of a binded ListView without using an "Items" view variable.
	/// 
	/// Let say we can to bind : 
	/// context A
	/// --list
	/// ----item1
	/// ----item2
	/// 
	/// LibWrappedItems allow to directly list item from an object instead of copying it in an "Items" variable:
	/// 
	/// Take exemple with : 
	/// - context A
	/// - M_A as a view object type
	/// - VM_A as the view class that manage M_A object
	/// - MY_TARGETS as the object list registered in VM_A (MY_TARGETS extends LibWrappedItems).
	/// In the view you can do : context.list = context.MY_TARGETS.
	/// </summary>
	/// <typeparam name="T">Type of manage object</typeparam>
	public abstract class LibWrappedItems<T>
    {

		/// <summary>
		/// Variable path to bind with EasyBinding, exemple: (() => context.MY_TARGETS)
		/// </summary>
        protected abstract Expression<Func<object>> PathExpression { get; }
        /// <summary>
        /// One binding per target; T needs stable equality and hashing, since it keys both lookup
        /// and removal.
        /// </summary>
        protected readonly Dictionary<T, tk2dItemBinding> _itemBindings = new Dictionary<T, tk2dItemBinding>();

        //item text

        /// <summary>
        /// Item's text.
        /// </summary>
        /// <param name="key">object to bind to the ListView item</param>
        /// <returns>Displabled text for the targeted object</returns>
        protected abstract string GetTextByTarget(T key);

        //on checked cb

        /// <summary>
        /// Checked state of the item view.
        /// </summary>
        /// <param name="key">object registered to the object view</param>
        /// <returns>Checked state, false by default</returns> 
        protected virtual bool IsChecked(T key){ return false; }
        
        /// <summary>
        /// Could be call when the "ListView" item is clicking.
        /// </summary>
        /// <param name="binding">Binding of the item clicked</param>
        /// <param name="go">Gameobject attached to the clicked item</param>
        /// <param name="key">Object attached to the clicked item</param>
        protected virtual void OnClick(tk2dOnClickBinding binding, GameObject go, T key) { }

        //game object

        /// <summary>
        /// Gameobject registered to target.
        /// </summary>
        /// <param name="key">object registered to the object view</param>
        /// <returns>Gameobject attached to the target</returns>
        protected abstract GameObject GetGOByTarget(T key);
        /// <summary>
        /// Could be call during the item initialisation.
        /// </summary>
        /// <param name="item">item of the object view</param>
        /// <param name="go">Gameobject of the item</param>
        protected virtual void SetPicture(tk2dItemBinding item, GameObject go) { }

		/// <summary>
		/// Update the list of the view in checking diff between current registered targets and new one.
		/// </summary>
		/// <param name="targets">New target list</param>
        public void UpdateItems(ICollection<T> targets)
        {
            // Stale items go first, so removed targets disappear before new ones are appended.
            CleanRemovedItems(targets);

            //add new targets
            foreach (T target in targets)
                UpdateItem(target);
        }
			
        /// <summary>
        /// Removals are collected first because changing the dictionary while enumerating it
        /// throws.
        /// </summary>
        private void CleanRemovedItems(ICollection<T> targets)
        {
            var listRemoved = new List<T>();
            //remove old targets
            foreach (var pair in _itemBindings)
            {
                // Contains on the passed collection runs once per registered item, so a list costs
                // the product of both sizes while a hash set stays linear.
                if (targets.Contains(pair.Key))
                    continue;

                EasyBinding.Instance.RemoveItem(PathExpression, pair.Value.Item);
                listRemoved.Add(pair.Key);
            }
            //remove from hash map
            listRemoved.ForEach(pt => _itemBindings.Remove(pt));
        }

		/// <summary>
		/// Update current list item with new values.
		/// </summary>
		/// <param name="target"></param>
        protected virtual void UpdateItem(T target)
        {
            var itemText = GetTextByTarget(target);

            //chech if item exist
            if (!_itemBindings.ContainsKey(target))
            {
                // The click closure captures target, so every item reports its own object; the
                // game object is looked up again at click time.
                var itemBinding = EasyBinding.Instance.AddItem(PathExpression, new ValueItem
                {
                    Value = itemText,
                    OnClick = (binding) => OnClick(binding, GetGOByTarget(target), target),
                    IsChecked = IsChecked(target)
                });
                // GetGOByTarget is called here and again on each click, so it should return the
                // same object for the same target.
                SetPicture(itemBinding, GetGOByTarget(target));
                _itemBindings.Add(target, itemBinding);
            }
            else
            {
                var itemBinding = _itemBindings[target];
                // Text and checked state are updated in place on the existing ValueItem instead of
                // creating a new item.
                var item = itemBinding.Item as ValueItem;
                //update item
                if (item != null)
                {
                    item.Value = itemText;
                    item.IsChecked = IsChecked(target);
                }
                // Still called when the item is not a ValueItem, passing null.
                EasyBinding.SetItem(itemBinding, item);
            }
        }

        /// <summary>
        /// Remove all item of the view.
        /// </summary>
        public virtual void Clear()
        {
            // Local map and view are cleared together so the next UpdateItems adds every target
            // again.
            _itemBindings.Clear();
            EasyBinding.Instance.Clear(PathExpression);
        }
    }
}
