/*
 * Two-value enum choosing Default or Inverse direction for item lists.
 */
using UnityEngine;

namespace Items.Common {
    public enum ItemsDirection {
        Default,
        Inverse
    }
}
