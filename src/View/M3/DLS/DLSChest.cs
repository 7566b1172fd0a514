/*
 * Holds references to a chest sprite and its shadow sprite.
 */
using UnityEngine;

namespace View.M3.DLS {
    public class DLSChest : MonoBehaviour {
        public tk2dBaseSprite Sprite;
        public tk2dBaseSprite Shadow;
    }
}
