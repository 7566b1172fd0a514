/*
 * Shows a paged picker over an apparel list and applies the chosen entry to a character once the
 * view closes. Set stores the list and callback, Open stores the character and opens the view, and
 * UpdatePage fills four tiles per page. A tile click sets ApparelIndex and closes the view, and
 * DoWhenClosed then passes the chosen prefab's name to the callback.
 */
using Assets.Scripts.LevelsView;
using Gamelogic.Extensions;
using NaughtyAttributes;
using UnityEngine;
using View.Challenge;

namespace Tree
{
    public class ApparelsView : AbstractAnimatedView, ICustomItemHandler
    {
        public NewLevelsViewController controller;

        private int apparelIndex;
        private GameObject[] _apparels = new GameObject[0];
        private System.Action<BlackieInTreeController, string> _onChosen;
        private BlackieInTreeController _blackie;

        /// <summary>
        /// The list to page (clothing or glasses) and what a choice does to the character.
        /// </summary>
        public void Set(GameObject[] apparels, System.Action<BlackieInTreeController, string> onChosen)
        {
            _apparels = apparels;
            _onChosen = onChosen;
        }

        public void Open(BlackieInTreeController blackie)
        {
            _blackie = blackie;
            JustOpen();
        }

        protected override void InitContent()
        {
            // -1 means nothing chosen, so closing without a tile click leaves the character
            // unchanged.
            apparelIndex = -1;

            int apparelNumber = _apparels.Length;
            // Rounds count / 4 up, so 9 apparels give 2 + 1 = 3 pages.
            controller.TotalPages = apparelNumber / 4 + (apparelNumber % 4 > 0 ? 1 : 0);
            controller.UpdatePages();
            controller.currentPageCenter = 0;
            controller.Init();
        }

        public int ApparelIndex
        {
            set { apparelIndex = value; }
        }

        protected override void DoWhenClosed()
        {
            if(apparelIndex < 0)
                return;

            BlackieInTreeController tc = _blackie;
            tc.Puff();
            _onChosen(tc, _apparels[apparelIndex].name);
        }

        public void UpdatePage(GameObject page, int pageNumber)
        {
            ApparelItems container = page.GetComponentInChildren<ApparelItems>();
            container.Clear();

            int min = pageNumber * 4;
            // The clamp shortens the last page, so page 2 of 9 apparels covers only index 8.
            int max = Mathf.Clamp(4 + pageNumber * 4, 0, _apparels.Length);

            for (int i = min; i < max; i++)
                container.AddOne().Init(i, _apparels[i]);
        }
    }
}
