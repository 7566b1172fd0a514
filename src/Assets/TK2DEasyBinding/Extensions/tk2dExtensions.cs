/*
 * Sizes tk2d sprites in source pixels by converting between pixels and sprite scale with the
 * current sprite definition's texel size and untrimmed bounds. AdjustSizeToSquare uses
 * GetSourcePixelSize and SetSize to fit a sprite into a square. The tk2dExtensions class has no
 * members.
 */
using UnityEngine;

namespace Assets.TK2DEasyBinding.Extensions {
    public class tk2dExtensions {
    }

    public static class tk2dBaseSpriteExtension {
        public static void SetSize(this tk2dBaseSprite sprite, Vector2 pixelSize) {
            var def = sprite.CurrentSprite;
            var sizeInWorldUnit = new Vector2(def.texelSize.x * pixelSize.x, def.texelSize.y * pixelSize.y);
            // Element 1 is used as the sprite's unscaled world size, so the target world size
            // divided by it gives the scale factor on each axis.
            var spriteOriginalWorldSize = def.untrimmedBoundsData[1];
            var scale = new Vector3(sizeInWorldUnit.x / spriteOriginalWorldSize.x, sizeInWorldUnit.y / spriteOriginalWorldSize.y, 1);
            sprite.scale = scale;
        }

        public static Vector2 GetSourcePixelSize(this tk2dBaseSprite sprite) {
            var def = sprite.CurrentSprite;
            var spriteOriginalWorldSize = def.untrimmedBoundsData[1];
            return new Vector2(spriteOriginalWorldSize.x / def.texelSize.x,
                spriteOriginalWorldSize.y / def.texelSize.y);
        }

        public static void AdjustSizeToSquare(this tk2dBaseSprite sprite, int side) {
            var originalSize = GetSourcePixelSize(sprite);
            var originalWidth = originalSize.x;
            var originalHeidht = originalSize.y;
            // The longer source side sets the ratio so aspect is kept; for a 200x100 sprite and
            // side 50, ratio is 4, width becomes 50 and height 100/4 = 25.
            var ratio = originalWidth > originalHeidht ? originalWidth / (float) side : originalHeidht / (float) side;
            var spriteWidth = originalWidth > originalHeidht ? side : originalWidth / ratio;
            var spriteHeight = originalHeidht > originalWidth ? side : originalHeidht / ratio;
            var size = new Vector2(spriteWidth, spriteHeight);
            sprite.SetSize(size);
        }
    }
}
