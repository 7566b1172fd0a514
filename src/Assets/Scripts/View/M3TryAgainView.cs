/*
 * Drives a retry dialog bound under the name M3TryAgainView, whose static fields act only as keys
 * for binding lambdas. Open shows the view with a shake, hides the board's top panel, picks the
 * plain layout and wires the back and retry buttons. OpenWithBalloon and OpenWithBombs call Open
 * first and then swap the layout flag. Back leaves for TreeScene, while retry clears M3Core and
 * opens the start view once the close animation ends.
 */
using System;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.Ads;
using Assets.Scripts.View.Attribute;
using Assets.Scripts.View.Handler;
using DG.Tweening;
using Fx;
using UnityEngine;

namespace Assets.Scripts.View
{
    public class M3TryAgainView
    {
        /// <summary>
        /// Lambdas such as () =&gt; M3TryAgainView.IsSimple hand these fields to the binding as
        /// expressions, not as values.
        /// </summary>
        public static object IsVisible;
        public static object Click;
        public static object ClickText;
        public static object Click1;
        public static object Click1Text;
        public static object Back;
        public static object Text;
        public static object HasPriceText;
        public static object HasTextAndPrice;
        public static object ClickColor;
        public static object Has2Buttons;
        public static object IsBallonFlewAway;
        public static object IsBombsBlew;
        public static object IsSimple;
        public static object Boosters;
    }

    [BindingValue("M3TryAgainView")]
    public class M3TryAgainViewHandler : MyViewHandler<M3TryAgainViewHandler>
    {
        protected override System.Linq.Expressions.Expression<Func<object>> propertyExpression
        {
            get { return () => M3TryAgainView.IsVisible; }
        }
        public override bool OnBackButton()
        {
            // Removes this dialog's bindings before asking Fader to load TreeScene, passing
            // M3Core's Clear as the loader's second argument rather than calling it here.
            UnbindAll();
            Fader.Instance.LoadScene("TreeScene", Gamelogic.Extensions.Singleton<M3Core>.Instance.Clear);
            return true;
        }

        public override int ZOrder
        {
            get { return 2; }
        }

        public void OpenWithBalloon()
        {
            // Open must run first because it resets the layout to IsSimple; the three calls after
            // it then leave only the balloon variant on.
            Open();
            binding.SetVisible(() => M3TryAgainView.IsBombsBlew, false);
            binding.SetVisible(() => M3TryAgainView.IsSimple, false);
            binding.SetVisible(() => M3TryAgainView.IsBallonFlewAway, true);
        }

        public void OpenWithBombs()
        {
            // Same order as OpenWithBalloon, ending with only the bombs variant on.
            Open();
            binding.SetVisible(() => M3TryAgainView.IsBallonFlewAway, false);
            binding.SetVisible(() => M3TryAgainView.IsSimple, false);
            binding.SetVisible(() => M3TryAgainView.IsBombsBlew, true);
        }
        
        public override void Open()
        {
            base.Open();
            Constants.ShakeScale(1, gameObject.transform);
            Views.Get<M3BoardViewHandler>().HideTopPanel();

            binding.SetVisible(() => M3TryAgainView.IsBallonFlewAway, false);
            binding.SetVisible(() => M3TryAgainView.IsBombsBlew, false);
            binding.SetVisible(() => M3TryAgainView.IsSimple, true);

            SetOnClick(() => M3TryAgainView.Back, () =>
            {
                OnBackButton();
            });

            SetOnClick(() => M3TryAgainView.Click, () =>
            {
                // The start view opens only when the close sequence completes. An interstitial
                // follows when playedM3Games is a multiple of 15, such as 15 or 30, and also at 0.
                Gamelogic.Extensions.Singleton<M3Core>.Instance.Clear();
                Close().OnComplete(Views.Get<M3StartViewHandler>().Open);
                if (save.playedM3Games % 15 == 0)
                    SimpleSingleton<AdMob>.Instance.ShowInterstitial();
            });
        }

        /// <summary>
        /// Callers can chain work onto the returned sequence, as the retry button does.
        /// </summary>
        public Sequence Close()
        {
            return CloseWithAnimation();
        }
    }
}
