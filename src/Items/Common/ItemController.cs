/*
 * List item component whose Layout property fetches the required tk2dUILayout on first access and
 * caches it.
 */
using UnityEngine;

namespace Items.Common {
    [RequireComponent(typeof(tk2dUILayout))]
    public class ItemController : MonoBehaviour {
        private tk2dUILayout _layout;

        public tk2dUILayout Layout {
            get {
                if (_layout == null) {
                    _layout = GetComponent<tk2dUILayout>();
                }
                return _layout;
            }
        }
    }
}
