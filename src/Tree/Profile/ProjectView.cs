/*
 * Shows a project's name in an animated dialog. When OK is pressed, it either assigns the project
 * to the Blackie controller or finishes it, depending on the isDone flag given to Open.
 */
using I2.Loc;
using TMPro;
using Tree.Projects;
using View.Challenge;

namespace Tree.Profile
{
    public class ProjectView : AbstractAnimatedView
    {
        private ProjectObject _project;
        public TextMeshPro projectName;
        
        private BlackieInTreeController _blackie;
        private bool _isDone;

        public void Open(ProjectObject projectObject, BlackieInTreeController blackie, bool isDone = false)
        {
            _blackie = blackie;
            _project = projectObject;
            _isDone = isDone;
            // All three fields are stored before JustOpen runs, so any later InitContent or
            // OkButtonClick reads this project, controller and flag.
            JustOpen();
        }

        protected override void InitContent()
        {
            projectName.text = _project.name;
        }

        protected override void OkButtonClick()
        {
            base.OkButtonClick();
            if (!_isDone)
            {
                _blackie.AssignProject(_project);
            }
            else
            {
                _blackie.FinishProject(_project);
            }
        }
    }
}
