// Stand-in for the tween library's mesh text shortcuts (DG.Tweening): written from the project's callers.
using TMPro;

namespace DG.Tweening
{
    public static class ShortcutExtensionsTMPText
    {
        /// <summary>
        /// Tweens the text's alpha.
        /// </summary>
        public static Tweener DOFade(this TMP_Text target, float endValue, float duration)
        {
            return ShortcutExtensions.FloatTween(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }
    }
}
