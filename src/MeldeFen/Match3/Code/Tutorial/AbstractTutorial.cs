/*
 * Base for tutorials, holding the owning TutorialController and a shortcut to the M3Core
 * singleton.
 */
using Gamelogic.Extensions;

namespace MeldeFen.Match3.Code.Tutorial {
    public abstract class AbstractTutorial {
        protected readonly TutorialController _controller;

        protected static M3Core M3Core => Singleton<M3Core>.Instance;

        public AbstractTutorial(TutorialController controller) {
            _controller = controller;
        }
    }
}
