using System;
using System.Linq.Expressions;
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using Gamelogic.Extensions;
using UnityEngine;
using Assets.Scripts.View.Attribute;

namespace Assets.Scripts.View
{
    public class OneMoreView
    {

        public static object IsVisible;
        public static object Click;
        public static object Back;
		
		

    }


    #region ViewHandler

    [BindingValue("OneMoreView")]
    public class OneMoreViewHandler : MyViewHandler<OneMoreViewHandler>
    {

        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => OneMoreView.IsVisible; }
        }

        public override bool OnBackButton()
        {
            Close();

            return true;
        }


        public override int ZOrder
        {
            get { return 1; }
        }

        public override void Open()
        {
            base.Open();

            Constants.ShakeScale(1, gameObject.transform);

            // Back and Click are bound with binding.SetOnClick directly, not through SetOnClick,
            // so UnbindAll never clears them; each Open rebinds over the previous handlers.
            binding.SetOnClick(() => OneMoreView.Back, Close);

            binding.SetOnClick(() => OneMoreView.Click, () =>
            {
                // The hint is spent first, and only if TrySpendHints runs the callback is the
                // pop-up closed, one walkthrough step added and saved, and the new step
                // highlighted.
                save.TrySpendHints(1, () =>
                {
                    Close();
                    AddOneWalkthroughStep();
                    ShowWalkthrough();
                });
            });
        }


        public override void Close()
        {
            // Close can be reached after the object is destroyed; Unity's overloaded null check
            // catches that case.
            if (gameObject == null)
            {
                return;
            }

            var input = Singleton<InputController>.Instance;
            input.showingSolution = false;

            var downscaleTransform = gameObject.transform;
            // Shrinks to 0.1 over 0.3 s before the base close, so the pop-up stays visible until
            // the tween completes.
            downscaleTransform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.3f).OnComplete(
            () => base.Close()
                );
        }
    }

    #endregion
}
