/*
 * Shows apparel categories as a paged list of four per page and, on close, opens the matching
 * apparel picker. The paging controller calls UpdatePage to fill each page, a selection sets
 * ApparelIndex, and DoWhenClosed reads that index along with the character controller stored by
 * Open.
 */
using Assets.Scripts.LevelsView;
using Gamelogic.Extensions;
using Tree.Apparel;
using Tree.Controller;
using UnityEngine;

namespace Tree.Apparel
{
    public class ApparelsTypeView : View.Challenge.AbstractAnimatedView, ICustomItemHandler
    {
        public NewLevelsViewController controller;
        private int _apparelIndex;
        private BlackieInTreeController _blackie;


        public ApparelsTypeView()
        {
        }


        public void Open(BlackieInTreeController blackie)
        {
            _blackie = blackie;
            JustOpen();
        }

        protected override void InitContent()
        {
            // Reset to -1 on each open so that closing without a selection skips DoWhenClosed's
            // work.
            _apparelIndex = -1;
            
            int totalApparels = InstanceApparels.Length;
            // Rounds the page count up, so 9 types give 2 + 1 = 3 pages, 8 give 2, and 0 give 0.
            controller.TotalPages = totalApparels / 4 + (totalApparels % 4 > 0 ? 1 : 0);
            controller.UpdatePages();
            controller.currentPageCenter = 0;

            controller.Init();
        }

        public int ApparelIndex
        {
            set { _apparelIndex = value; }
        }

        protected override void DoWhenClosed()
        {
            if (_apparelIndex < 0) return;

            // Index 0 opens the clothing picker, which calls ChangeApparel; any positive index
            // opens the glasses picker, which calls ChangeGlasses.
            if (_apparelIndex == 0)
            {
                TreeView.Instance.ApparelsView.Set(TreeView.Instance.Apparels, (b, apparelName) => { b.ChangeApparel(apparelName); });
            }
            else
            {
                TreeView.Instance.ApparelsView.Set(TreeView.Instance.Glasses, (b, apparelName) => { b.ChangeGlasses(apparelName); });
            }

            TreeView.Instance.ApparelsView.Open(_blackie);
        }

        public void UpdatePage(GameObject page, int pageNumber)
        {
            ApparelTypeItems container = page.GetComponentInChildren<ApparelTypeItems>();
            container.Clear();

            int startPos = pageNumber * 4;
            // Capping the bound at the array length leaves the last page partial: page 2 of 9
            // types fills only index 8.
            for (int i = startPos; i < Mathf.Clamp(4 + (pageNumber*4), 0, InstanceApparels.Length); i++)
            {
                container.AddOne().Init(i, InstanceApparels[i]);
            }
        }

        private static GameObject[] InstanceApparels
        {
            get { return TreeView.Instance.ApparelTypes; }
        }
    }
}
