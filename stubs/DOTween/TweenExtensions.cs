// Stand-in for the tween library's control extensions (DG.Tweening): written from the project's callers.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween and fires OnKill. With complete, it first jumps to the end and fires
        /// OnComplete. Killing a killed tween does nothing.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null)
            {
                return;
            }
            TweenManager.Kill(t, complete);
        }

        /// <summary>
        /// Jumps to the end: values reach their end, OnComplete fires, and the tween is killed.
        /// withCallbacks: whether a sequence's own callbacks on the way fire too.
        /// </summary>
        public static void Complete(this Tween t, bool withCallbacks = false)
        {
            if (t == null)
            {
                return;
            }
            t.DoComplete(withCallbacks);
        }

        /// <summary>
        /// Length without the delay; with includeLoops, times the loop count (infinite for -1).
        /// </summary>
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (includeLoops)
            {
                return (float)t.FullDuration;
            }
            return t.LoopDuration;
        }
    }
}
