/*
 * Sets up an item with its value, click callback and checked state, and refreshes it later.
 */
using System;
using UnityEngine;

namespace Items.Common
{
    public interface WrappedItem
    {
        void Init(string value, Action<string> OnClick, bool isChecked);

        void UpdateItem(string value, bool isChecked);
    }
}
