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

        protected override void InitContent()
        {
            // -1 means no choice, so closing without a tap leaves the character unchanged.
            apparelIndex = -1;

            int apparelNumber = TreeView.Instance.Apparels.Length;
            // Rounds up to whole pages of four: 9 apparels give 2 + 1 = 3 pages.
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

            BlackieInTreeController tc = TreeView.Instance.Blackie;
            tc.Puff();
            tc.LoadApparel(apparelIndex);
        }

        public void UpdatePage(GameObject page, int pageNumber)
        {
            ApparelItems container = page.GetComponentInChildren<ApparelItems>();
            container.Clear();

            int min = pageNumber * 4;
            // The clamp trims the last page: with 9 apparels, page 2 shows only index 8.
            int max = Mathf.Clamp(4 + pageNumber * 4, 0, TreeView.Instance.Apparels.Length);

            for (int i = min; i < max; i++)
                container.AddOne().Init(i, TreeView.Instance.Apparels[i]);
        }
    }
}
