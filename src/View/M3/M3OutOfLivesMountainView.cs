/*
 * Popup bound as M3OutOfLivesView. Open shows the window with a shake and a background fade and
 * subscribes Close to its three buttons. Close unsubscribes them, closes the board resources view
 * and fades and shrinks the window before deactivating it.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using View.Challenge;

namespace View.M3
{
	[BindingValue("M3OutOfLivesView")]
	public class M3OutOfLivesMountainView : SimpleView
	{
		public tk2dUIItem backButton;
		public tk2dUIItem bgButton;
		public tk2dUIItem okButton;

		public void Open()
		{
			gameObject.SetActive(true);
			Constants.ShakeScale(1f, transform.Find("Window"));
		    Constants.DOFadeTransform(transform.Find("Bg"), 0.5f, 0.3f, 0f);
			// Every Open adds one subscription per button and every Close removes one. Two Opens
			// without a Close would therefore leave Close attached twice.
			bgButton.OnClick += Close;
			backButton.OnClick += Close;
			okButton.OnClick += Close;
		}

		public override void Close()
		{
			bgButton.OnClick -= Close;
			backButton.OnClick -= Close;
			okButton.OnClick -= Close;
			Views.Get<BoardResourcesViewHandler>().Close(0);

			var win = transform.Find("Window");
			var bg = transform.Find("Bg");
			Constants.ShowCloseAnimation(new List<AnimationBundle>
			{
				new FadeInAnimationBundle
				{
					Transform = win,
				},
				new FadeInAnimationBundle
				{
					Transform = bg,
					KeepSpriteValues = true
				},
				new ScaleAnimationBundle
				{
					Transform = win,
					Scale = 0.8f
				}
			}, () => gameObject.SetActive(false), 0.45f);
		}
	}
}
