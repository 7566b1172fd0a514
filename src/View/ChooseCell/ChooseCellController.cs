/*
 * Pulses the object's scale for as long as it is enabled: after half a second it grows by 0.2 over
 * 0.7 s, shrinks back, and loops.
 */
using DG.Tweening;
using Gamelogic.Extensions;
using UnityEngine;

namespace View.ChooseCell {
    public class ChooseCellController : MonoBehaviour {
        private Sequence _seq;

        void OnEnable() {
            // Killing the old sequence and resetting scale first keeps the blendable scale offsets
            // from piling up across re-enables.
            if (_seq != null) _seq.Kill(false);
            transform.ResetScale();
            _seq = DOTween.Sequence();
            _seq.OnKill(() => _seq = null).SetDelay(.5f);
            _seq.Append(transform.DOBlendableScaleBy(new Vector3(0.2f, 0.2f), 0.7f).SetEase(Ease.InQuad));
            _seq.Append(transform.DOBlendableScaleBy(new Vector3(-0.2f, -0.2f), 0.7f).SetEase(Ease.OutQuad));
            _seq.SetLoops(-1);
        }
    }
}
