/*
 * Animates a tutorial pointer over board cells with one looping DOTween sequence. Move slides from
 * one cell to another, fades out, jumps back and fades in. OnePoint bobs below a cell like a tap.
 * Each call kills the previous sequence, and so does disabling or destroying the object.
 */
using Assets.MeldeFen.Match3;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Tutorial {
    public class FingerController : MonoBehaviour
    {
        private Sequence _sequence;

        public void Move(RectPoint startPoint, RectPoint endPoint)
        {
            Vector3 start = Singleton<M3Core>.Instance.map[startPoint];
            Vector3 end = Singleton<M3Core>.Instance.map[endPoint];
            if (_sequence != null)
                _sequence.Kill();
            _sequence = DOTween.Sequence();
            // Clearing the field on kill means Kill and later calls find no sequence.
            _sequence.OnKill(() => _sequence = null);

            transform.localPosition = start;

            var tween = transform.DOLocalMove(end, 1.5f).SetEase(Ease.Linear).SetDelay(0.5f);
            _sequence.Append(tween);

            var sprite = GetComponentInChildren<tk2dBaseSprite>();
            // The jump back to the start happens while the sprite is invisible, between fade out
            // and fade in.
            _sequence.Append(sprite.DOFade(0, 0.5f).OnComplete(() => transform.localPosition = start));
            _sequence.Append(sprite.DOFade(1, 0.5f).SetDelay(0.5f));

            // -1 loops forever; one cycle is 0.5 delay + 1.5 move + 0.5 fade + 0.5 delay + 0.5
            // fade = 3.5 seconds.
            _sequence.SetLoops(-1);
        }

        public void OnePoint(RectPoint startPoint)
        {
            var sprite = GetComponentInChildren<tk2dBaseSprite>();
            // Alpha is reset because a Move loop may have been stopped mid-fade.
            sprite.SetAlpha(1);

            Vector3 start = Singleton<M3Core>.Instance.map[startPoint];
            if (_sequence != null)
                _sequence.Kill();
            _sequence = DOTween.Sequence();
            _sequence.OnKill(() => _sequence = null);

            Vector3 startLowerPosition = start - new Vector3(0, 35);

            transform.localPosition = startLowerPosition;

            _sequence.Append(transform.DOLocalMove(start, 0.25f).SetEase(Ease.Linear));
            _sequence.Append(transform.DOLocalMove(startLowerPosition, 0.25f).SetEase(Ease.Linear));
            _sequence.Append(transform.DOLocalMove(start, 0.25f).SetEase(Ease.Linear));
            _sequence.Append(transform.DOLocalMove(startLowerPosition, 0.25f).SetEase(Ease.Linear));
            _sequence.AppendInterval(0.5f);
            _sequence.SetLoops(-1);
        }

        private void OnDisable() {
            Kill();
        }

        private void OnDestroy() {
            Kill();
        }

        public void Kill() {
            _sequence?.Kill();
        }
    }
}
