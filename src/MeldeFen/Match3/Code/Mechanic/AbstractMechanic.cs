/*
 * Base mechanic whose virtual hooks default to doing nothing or returning 0, true or null.
 * Subclasses override only the hooks they need.
 */
namespace MeldeFen.Match3.Code.Mechanic
{
    public class AbstractMechanic 
    {
        public virtual int ContainerLevel() {
            return 0;
        }

        /// <summary>
        /// By default a pop is always allowed.
        /// </summary>
        public virtual bool OnPop() {
            return true;
        }

        public virtual void ShiftToggle() { }
        public virtual string SaveThisMechanicArgsImplicitly() {
            return null;
        }

        public virtual void OnShiftPlus() { }
        public virtual void OnShiftMinus() { }
        public virtual void OnCtrlPlus() { }
        public virtual void OnCtrlMinus() { }
        public virtual void RunOnEditorInsert() { }
        public virtual void OnPageUp() { }
        public virtual void OnPageDown() { }
    }
}
