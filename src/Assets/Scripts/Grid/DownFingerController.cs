/*
 * Tutorial finger: after 0.5 s the Sprite child bobs 50 units down and back in seven 0.7 s yoyo
 * loops, then fades out over 0.5 s after a further 0.5 s. The sequence id TutorialAnimation lets
 * other code kill it, and killing it destroys the GameObject.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    public class DownFingerController : MonoBehaviour
    {
        private void Start()
        {
            var sequence = DOTween.Sequence();
            var sprite = transform.Find("Sprite");
            var fingerDown =
                sprite
                    .DOLocalMove(sprite.localPosition + Vector3.down*50f, 0.7f)
                    .SetEase(Ease.Linear)
                    .SetLoops(7, LoopType.Yoyo)
                    .SetDelay(0.5f);
            sequence.Append(fingerDown);
            sequence.Append(sprite.DOFadeTransform(0f, 0.5f).SetDelay(0.5f));
            sequence.SetId("TutorialAnimation");
            sequence.OnKill(() => Destroy(gameObject));
        }
    }
}
