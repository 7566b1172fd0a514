// Stand-in for the tween library's 2D toolkit shortcuts (DG.Tweening): written from the project's callers.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensionsTk2d
    {
        /// <summary>
        /// Tweens the sprite colour's alpha.
        /// </summary>
        public static Tweener DOFade(this tk2dBaseSprite target, float endValue, float duration)
        {
            return ShortcutExtensions.FloatTween(target, () => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        /// <summary>
        /// Tweens the sprite's own scale (not the transform's).
        /// </summary>
        public static Tweener DOScale(this tk2dBaseSprite target, Vector3 endValue, float duration)
        {
            return ShortcutExtensions.Vector3Tween(target, () => target.scale, v => target.scale = v, endValue, duration);
        }

        /// <summary>
        /// Tweens the text colour's alpha.
        /// </summary>
        public static Tweener DOFade(this tk2dTextMesh target, float endValue, float duration)
        {
            return ShortcutExtensions.FloatTween(target, () => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }
    }
}
