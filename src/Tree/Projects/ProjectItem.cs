/*
 * A list entry for one project. Init stores the project and Blackie controller and shows the
 * project name; a click closes ProjectsView and opens ProjectView for that project.
 */
using Items.Common;
using TMPro;
using tk2dUI;
using Tree.Projects;
using UnityEngine;

namespace Tree.Projects
{
    public class ProjectItem : ItemController
    {
        private int apparelIndex;
        private ProjectObject _projectObject;
        private BlackieInTreeController _blackie;

        public tk2dUIItem uiItem;
        public Transform apparelRoot;
        public GameObject lockObject;
        public TextMeshPro lockText;
        public TextMeshPro text;

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps Click attached only while the item
        /// is enabled, and stops a second handler building up each time it is re-enabled.
        /// </summary>
        private void OnEnable()
        {
            uiItem.OnClick += Click;
        }

        private void OnDisable()
        {
            uiItem.OnClick -= Click;
        }

        private void Click()
        {
            Gamelogic.Extensions.Singleton<TreeView>.Instance.ProjectsView.Close();
            // isDone is left at its default of false, so pressing OK in ProjectView assigns the
            // project.
            Gamelogic.Extensions.Singleton<TreeView>.Instance.ProjectView.Open(_projectObject, _blackie);
        }

        public void Init(int i, ProjectObject projectObject, BlackieInTreeController blackie)
        {
            _blackie = blackie;
            _projectObject = projectObject;
            text.text = projectObject.name;
        }
    }
}
