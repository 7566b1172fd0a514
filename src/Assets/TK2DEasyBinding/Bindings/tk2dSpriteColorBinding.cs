/*
 * Applies a Color to the tk2dBaseSprite on this GameObject, if one is there.
 */
using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dSpriteColorBinding : tk2dBinding
    {
        private tk2dBaseSprite sprite;

        public override void Init()
        {
            sprite   = GetComponent<tk2dBaseSprite>();
        }

        public override void Set(object value)
        {
            // Only a boxed Color unboxes here; any other value throws InvalidCastException.
            this.Set((Color)value);
        }

        public void Set(Color value)
        {
            if(sprite != null)
                sprite.color = value;
        }
    }
}
