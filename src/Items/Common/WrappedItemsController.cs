/*
 * Keeps item controllers in step with a collection of targets. UpdateItems first removes
 * controllers whose target is no longer present, then creates or refreshes one controller per
 * target. _itemBindings maps each target to its controller. Subclasses supply the text and game
 * object and may override the checked state, click and picture hooks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Items.Common {
    public abstract class WrappedItemsController<K, T> : ItemsController<K>
        where K : ItemController, WrappedItem {
        public void UpdateItems(ICollection<T> targets) {
            CleanRemovedItems(targets);
            foreach (var target in targets) {
                UpdateItem(target);
            }
        }

        private void CleanRemovedItems(ICollection<T> targets) {
            var items = new List<T>();
            foreach (var pair in _itemBindings) {
                // Membership uses the collection's own Contains, so the target type's equality
                // decides which items survive.
                if (targets.Contains(pair.Key)) {
                    continue;
                }
                Remove(pair.Value);
                items.Add(pair.Key);
            }
            // Keys are removed after the loop because changing a Dictionary while enumerating it
            // throws.
            items.ForEach(pt => _itemBindings.Remove(pt));
        }

        protected virtual void UpdateItem(T target) {
            var text = GetTextByTarget(target);
            // A target repeated in the collection only refreshes the controller made the first
            // time.
            if (!_itemBindings.ContainsKey(target)) {
                var controller = AddOne(null);
                // The click lambda captures the target, so GetGOByTarget is called again on every
                // click rather than once here.
                controller.Init(text, binding => OnClick(GetGOByTarget(target), target), IsChecked(target));
                SetPicture(controller, GetGOByTarget(target));
                _itemBindings.Add(target, controller);
            }
            else {
                var itemInstance = _itemBindings[target];
                itemInstance.UpdateItem(text, IsChecked(target));
            }
        }

        protected abstract string GetTextByTarget(T key);
        protected abstract GameObject GetGOByTarget(T key);

        protected virtual bool IsChecked(T key) {
            return false;
        }

        protected virtual void OnClick(GameObject go, T key) {
        }

        protected readonly Dictionary<T, K> _itemBindings = new Dictionary<T, K>();

        protected virtual void SetPicture(K item, GameObject go) {
        }

        public void Clear() {
            // The inherited Clear(null) runs before the map is emptied, so the dictionary never
            // keeps controllers that were cleared.
            Clear(null);
            _itemBindings.Clear();
        }
    }
}
