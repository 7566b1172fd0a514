/*
 * Makes a challenge rules view trade places with the M3 start view. Opening the rules first closes
 * a visible start view and shows the rules only after that close finishes. Closing the rules
 * reopens the start view.
 */
using Assets.Scripts.Mechanics;
using Assets.Scripts.View;
using MeldeFen.TK2DEasyBinding.MonoView;
using dataAccess;
using DG.Tweening;
using View.MonoView;
using UnityEngine;

namespace View.Challenge
{
    public abstract class AbstractChallengeRulesView : AbstractAnimatedView
    {
        public override void Open()
        {
            if (AbstractMonoView<M3StartViewHandler>.Instance.IsVisible)
            {
                // JustOpen runs from the close tween's completion callback, so the rules appear
                // only after the start view has finished closing.
                AbstractMonoView<M3StartViewHandler>.Instance.Close().OnComplete(JustOpen);
            }
            else
            {
                JustOpen();
            }
        }

        protected override void DoWhenClosed()
        {
            AbstractMonoView<M3StartViewHandler>.Instance.Open();
        }
    }

    public class ChallengeUtils
    {
        public static void OnClickNext()
        {
            
        }
    }
}
