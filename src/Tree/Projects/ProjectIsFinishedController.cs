/*
 * Click takes the project currently held by the TreeView singleton's ProjectsView and reopens it
 * in ProjectView with isDone true, so OK finishes it instead of assigning it.
 */
using Gamelogic.Extensions;
using Tree;
using Tree.Projects;
using UnityEngine;

namespace Tree.Projects
{
    public class ProjectIsFinishedController : MonoBehaviour
    {
        public BlackieInTreeController blackie; 
        
        public void Click()
        {
            var activeProject = Gamelogic.Extensions.Singleton<TreeView>.Instance.ProjectsView.projectObject;
            Gamelogic.Extensions.Singleton<TreeView>.Instance.ProjectView.Open(activeProject, blackie, true);
        }
    }
}
