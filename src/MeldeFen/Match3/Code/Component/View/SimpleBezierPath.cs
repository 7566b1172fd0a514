using System;
using DG.Tweening;

namespace MeldeFen.Match3.Code.Component.View
{
    /// <summary>
    /// A move along a curve started by FlightTweens.DOSimpleBezierPath; setOnComplete sets what runs
    /// when the move ends.
    /// </summary>
    public class SimpleBezierPath
    {
        private Action _onComplete;

        public SimpleBezierPath(Tween tween)
        {
            tween.OnComplete(() =>
            {
                if (_onComplete != null)
                    _onComplete();
            });
        }

        public SimpleBezierPath setOnComplete(Action onComplete)
        {
            _onComplete = onComplete;
            return this;
        }
    }
}
