/*
 * Selects whether items line up on the left or centered.
 */
using Items.Common;
using UnityEngine;

namespace Items.Common
{
    public enum ItemsAlignment
    {
        Left,
        Center
    }
}
