/*
 * Hint arrow on the HintOverlay layer. Its Sprite child loops forever: to local y 90 over 1 s with
 * InExpo, then back to 182 over 1 s with OutExpo.
 */
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    public class HintArrowController : MapEntity
    {
        private void Start()
        {
            var sequence = DOTween.Sequence();
            var sprite = transform.Find("Sprite");
            var depth = 142;
            var offset = 50;
            var more = 40;
            // Adding 40 to both values shifts the whole bounce: depth 142 becomes 182 and offset
            // 50 becomes 90.
            depth += more;
            offset += more;
            sprite.SetLocalY(depth);
            var tweenUp = sprite.DOLocalMoveY(offset, 1f).SetEase(Ease.InExpo);
            var tweenDown = sprite.DOLocalMoveY(depth, 1f).SetEase(Ease.OutExpo);
            sequence.Append(tweenUp);
            sequence.Append(tweenDown);
            sequence.SetLoops(-1);
        }

        public override MapLayer Layer
        {
            get { return MapLayer.HintOverlay; }
        }
    }
}
