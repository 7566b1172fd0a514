/*
 * Animated profile panel that keeps the character controller passed to Open and then shows itself.
 * InitContent builds nothing, and no other member of this class reads the stored controller.
 */
using DG.Tweening;
using Firebase.Analytics;
using Gamelogic.Extensions;
using ProgressUpdates;
using Tree.Apparel;
using Tree.Controller;
using Tree.Debuging;
using Tree.Popup;
using Tree.Projects;
using Tree.Vitals;
using UnityEngine;
using UnityEngine.UI;
using JsonObject = Tree.Controller.JsonObject;
using Slider = UnityEngine.UI.Slider;


namespace Tree.Profile
{
    public class ProfileView : View.Challenge.AbstractAnimatedView
    {
        private BlackieInTreeController _blackie;
        public ProfileView()
        {
        }

        protected override void InitContent()
        {
        }

        public void Open(BlackieInTreeController blackie)
        {
            _blackie = blackie;
            JustOpen();
        }
    }
}
