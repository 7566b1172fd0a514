/*
 * Base for popup views that wire their buttons on open and unwire them on close. Open calls
 * JustOpen, which activates the object, plays Constants.ShakeScale, subscribes the buttons and
 * then calls the InitContent hook. Close removes the same handlers and starts a close animation
 * whose callback hides the object and calls DoWhenClosed.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.View;
using UnityEngine;

namespace View.Challenge
{
	public abstract class AbstractAnimatedView : SimpleView
	{
		public tk2dUIItem BgButton, OkButton, CloseButton;


		public virtual void Open()
		{
			JustOpen();
		}

		protected virtual void InitContent()
		{
		}

		protected virtual void DoWhenClosed()
		{
		}

		protected void JustOpen()
		{
			gameObject.SetActive(true);
			Constants.ShakeScale(1f, transform);
			// BgButton is subscribed with no null check, so it must be assigned; OkButton and
			// CloseButton are optional.
			BgButton.OnClick += Close;
			if(OkButton != null)
			{
				OkButton.OnClick += OkButtonClick;
			}
			if(CloseButton != null)
			{
				CloseButton.OnClick += Close;				
			}
			InitContent();
		}

		protected virtual void OkButtonClick()
		{
			Close();
		}

		public override void Close()
		{
			// Each removal mirrors a subscription in JustOpen, so repeated open and close cycles
			// do not stack handlers.
			BgButton.OnClick -= Close;
			if(OkButton != null)
			{
				OkButton.OnClick -= OkButtonClick;				
			}
			if(CloseButton != null)
			{
				CloseButton.OnClick -= Close;
			}
			Constants.ShowCloseAnimation(new List<AnimationBundle>
			                             {
				                             new FadeInAnimationBundle
				                             {
					                             Transform = transform
				                             },
				                             new ScaleAnimationBundle
				                             {
					                             Transform = transform,
					                             Scale = 0.8f
				                             }
			                             }, () =>
			                                {
				                                // Hiding and DoWhenClosed wait for the animation
				                                // callback instead of running at once.
				                                gameObject.SetActive(false);
				                                DoWhenClosed();
			                                }, 0.45f);
		}
	}
}
