/*
 * Keeps entries under a binding path in step with a collection of targets, adding, updating and
 * removing ValueItem entries in the EasyBinding singleton rather than managing controllers.
 * UpdateItems first drops entries whose target is gone, then adds or refreshes one per target.
 * _itemBindings maps each target to the tk2dItemBinding returned by AddItem. Subclasses supply the
 * path, text and game object and may override the checked state, click and picture hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Assets.TK2DEasyBinding.Bindings;
using Assets.TK2DEasyBinding.Core;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MeldeFen.TK2DEasyBinding.Extensions
{
	public abstract class LibWrappedUnityItems<T> {
		public void UpdateItems(ICollection<T> targets) {
			CleanRemovedItems(targets);
			foreach (var target in targets) {
				UpdateItem(target);
			}
		}

		private void CleanRemovedItems(ICollection<T> targets) {
			var items = new List<T>();
			foreach (var pair in _itemBindings) {
				if (targets.Contains(pair.Key)) {
					continue;
				}
				// The binding's stored Item is passed so EasyBinding can find the entry to remove
				// under the path.
				EasySingleton<EasyBinding>.Instance.RemoveItem(PathExpression, pair.Value.Item);
				items.Add(pair.Key);
			}
			// Removals are deferred until enumeration ends, since changing the Dictionary mid-loop
			// throws.
			items.ForEach(pt => _itemBindings.Remove(pt));
		}

		protected virtual void UpdateItem(T target) {
			var text = GetTextByTarget(target);
			if (!_itemBindings.ContainsKey(target)) {
				// The click callback re-reads the game object through GetGOByTarget each time it
				// fires.
				var itemBinding = EasySingleton<EasyBinding>.Instance
					.AddItem(PathExpression, new ValueItem{
						Value = text,
						OnClick = binding => OnClick(binding, GetGOByTarget(target), target),
						IsChecked = IsChecked(target)
					});
				SetPicture(itemBinding, GetGOByTarget(target));
				_itemBindings.Add(target, itemBinding);
			}
			else {
				var itemBinding = _itemBindings[target];
				// The as-cast gives null when the stored item is not a ValueItem, and then neither
				// text nor checked state is changed.
				var item = itemBinding.Item as ValueItem;
				if (item != null) {
					item.Value = text;
					item.IsChecked = IsChecked(target);
				}
				// Changing the fields alone is not assumed to refresh the view; the item is passed
				// back through EasyBinding.SetItem.
				EasyBinding.SetItem(itemBinding, item);
			}
		}

		protected abstract Expression<Func<object>> PathExpression { get; }

		public virtual void Clear() {
			// Both the local map and every entry under PathExpression are cleared.
			_itemBindings.Clear();
			EasySingleton<EasyBinding>.Instance.Clear(PathExpression);
		}

		protected abstract string GetTextByTarget(T key);
		protected abstract GameObject GetGOByTarget(T key);

		protected virtual bool IsChecked(T key) {
			return false;
		}

		protected virtual void OnClick(tk2dOnClickBinding binding, GameObject go, T key) {
		}

		protected readonly Dictionary<T, tk2dItemBinding> _itemBindings = new Dictionary<T, tk2dItemBinding>();

		protected virtual void SetPicture(tk2dItemBinding item, GameObject go) {
		}

	}
}
