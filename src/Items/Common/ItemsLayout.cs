/*
 * Selects whether items are laid out horizontally or vertically.
 */
using Items.Common;
using UnityEngine;

namespace Items.Common
{
    public enum ItemsLayout
    {
        Horizontal,
        Vertical
    }
}
