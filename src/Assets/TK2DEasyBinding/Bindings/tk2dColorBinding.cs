/*
 * Applies a Color to the tk2dTextMesh and the tk2dBaseSprite on this GameObject, whichever of the
 * two Init found.
 */
using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dColorBinding : tk2dBinding
    {
        private tk2dTextMesh textMesh;
        private tk2dBaseSprite sprite;

        public override void Init()
        {
            textMesh = GetComponent<tk2dTextMesh>();
            sprite   = GetComponent<tk2dBaseSprite>();
        }

        public override void Set(object value)
        {
            // Only a boxed Color unboxes here; any other value throws InvalidCastException.
            this.Set((Color) value);
        }

        public void Set(Color value)
        {
            // Either component may be missing. If both are present, both get the color.
            if(textMesh != null)
                textMesh.color = value;
            if(sprite != null)
                sprite.color = value;
        }
    }
}
