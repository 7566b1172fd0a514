/*
 * Endless tutorial hint that slides a finger sprite right, fades it out, snaps it back and fades
 * it in again.
 */
using DG.Tweening;
using Gamelogic.Extensions;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    public class TutorialFingerController : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            // One loop waits 0.5s, slides from x 0 to 512 over 1.5s, fades out over 0.5s and
            // resets x, waits 0.5s, then fades in over 0.5s; -1 repeats it forever.
            Sequence seq = DOTween.Sequence();
            var sprite = transform.Find("Sprite");
            var x1 = 0;
            var x2 = 64*8;
            sprite.SetLocalX(x1);
            seq.Append(sprite.DOLocalMoveX(x2, 1.5f).SetEase(Ease.Linear).SetDelay(0.5f));
            seq.Append(Constants.DOFadeTransform(sprite, endValue: 0, duration: 0.5f).OnComplete(() => sprite.SetLocalX(x1)));
            seq.Append(Constants.DOFadeTransform(sprite, endValue: 1, duration: 0.5f).SetDelay(0.5f));
            seq.SetLoops(-1);
        }
    }
}
