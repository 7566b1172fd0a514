/*
 * Paged animated view of projects: InitContent fixes the pager at three pages starting at page 0.
 * The pager calls UpdatePage to fill each page with items that receive their index, the single
 * assigned ProjectObject and the controller stored by Open.
 */
using Gamelogic.Extensions;
using Tree.Apparel;
using Tree.Controller;
using UnityEngine;
using Assets.Scripts.LevelsView;

namespace Tree.Projects
{
    public class ProjectsView : View.Challenge.AbstractAnimatedView, ICustomItemHandler
    {
        public NewLevelsViewController controller;
        private int apparelIndex;
        private BlackieInTreeController _blackie;
        public ProjectObject projectObject;


        public ProjectsView()
        {
        }

        public void Open(BlackieInTreeController blackie)
        {
            _blackie = blackie;
            JustOpen();
        }
        /// <summary>
        /// The page count is fixed at three here and does not depend on how many projects exist.
        /// </summary>
        protected override void InitContent()
        {
            controller.TotalPages = 3;
            controller.UpdatePages();
            controller.currentPageCenter = 0;

            controller.Init();
        }

        protected override void DoWhenClosed()
        {
        }

        public void UpdatePage(GameObject page, int pageNumber)
        {
            ProjectItems container = page.GetComponentInChildren<ProjectItems>();
            container.Clear();

            int startPos = pageNumber * 4;
            // Clamping only to int.MaxValue means every page gets four items, so page 2 shows
            // indices 8 to 11, all using the same projectObject.
            for (int i = startPos; i < Mathf.Clamp(4 + pageNumber * 4, 0, int.MaxValue); i++)
            {
                container.AddOne().Init(i, projectObject, _blackie);
            }
        }
    }
}
