/*
 * Runs the pause menu. Opening wires Resume to close and Levels and Restart to a supplied
 * behaviour, defaulting to the HopOver one. The open fades a dark backdrop in and fans the buttons
 * downward from the resume button. Closing reverses both and hides the view only once the button
 * moves complete. Nothing opens while InGameMouseHandler.canDoActions is false.
 */
using System;
using System.Linq.Expressions;
using Assets.MeldeFen.Common.Utils;
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using UnityEngine;
using Assets.Scripts.View.Attribute;
using MarchingBytes;

namespace Assets.Scripts.View
{
    public class PauseView
    {

        public static object IsVisible;
        public static object Resume;
        public static object Levels;
        public static object Restart;
		
		

    }


    #region ViewHandler

    [BindingValue("PauseView")]
    public class PauseViewHandler : MyViewHandler<PauseViewHandler>
    {

        /// <summary>
        /// Order matters: each later button ends 250 units further below the resume button.
        /// </summary>
        public Transform[] Buttons;
        public tk2dCameraAnchor Anchor;
        

        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => PauseView.IsVisible; }
        }

        void Start()
        {
            Anchor.AnchorCamera = Camera.main;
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
            Open(SimpleSingleton<global::View.PauseViewBahaviour.HopOverPauseViewBehaviour>.Instance);
        }

        public void Open(global::View.PauseViewBahaviour.IPauseViewBehaviour behaviour)
        {
            if (!InGameMouseHandler.canDoActions)
            {
                return;
            }

            OpenSelf();

            Constants.SetupSoundButtonsBinding();
            Constants.UpdateSoundButtonsView();

            binding.SetOnClick(() => PauseView.Resume, Close);
            binding.SetOnClick(() => PauseView.Levels, behaviour.OpenLevelsView);
            binding.SetOnClick(() => PauseView.Restart, behaviour.Restart);

            
            var blackBG = gameObject.transform.Find("BlackBG");
                        // The zero-duration fade first makes the backdrop fully transparent, so
                        // the second fade always rises from 0 to 0.25 over 0.3 s.
                        Constants.DOFadeTransform(blackBG, 0, 0);
            Constants.DOFadeTransform(blackBG, 0.25f, 0.3f);

            // Requires children named BlackBG and UpperLeft/ResumeButton under the view.
            var resumeButtonPosition = gameObject.transform.Find("UpperLeft/ResumeButton").localPosition;
            // Raising z stacks the buttons at the resume button's spot, one unit further in depth.
            resumeButtonPosition.z++; //hides those;

            
            for (int i = 0; i < Buttons.Length; i++)
            {
                Buttons[i].transform.localPosition = resumeButtonPosition;
            }

            // Example: with the resume button at y 0, the first three buttons slide to -250, -500
            // and -750 over 0.3 s.
            for(var i= 0; i < Buttons.Length; i++) { 
                 var to = resumeButtonPosition;
                 to.y -= ((i + 1) * 250);

                 Buttons[i].DOLocalMove(to, 0.3f);
            }
        }

        /// <summary>
        /// Hides at once, without the backdrop fade or button slide of Close.
        /// </summary>
        public void CloseNoAnimation()
        {
            base.Close();
        }

        public override void Close()
        {
            var blackBG = gameObject.transform.Find("BlackBG");
                        Constants.DOFadeTransform(blackBG, 0, 0.3f);

            var sequence = DG.Tweening.DOTween.Sequence();
 
            var resumeButtonPosition = gameObject.transform.Find("UpperLeft/ResumeButton").localPosition;
            resumeButtonPosition.z++; //hides those;

            for (var i = 0; i < Buttons.Length; i++)
            {

                // The joined tweens run in parallel, so the view hides after 0.3 s, when every
                // button is back.
                sequence.Join(Buttons[i].DOLocalMove(resumeButtonPosition, 0.3f));

            }

            sequence.OnComplete(() => base.Close());
        }
    }

    #endregion
}
