/*
 * Declares a token mechanic that is identified by MechanicKey and configured through JsonArgs. It
 * reacts to pops and rotation, reports a container level, saves its own args as a string, and has
 * toggle and plus or minus adjustment hooks.
 */
using Assets.Scripts.Json;

namespace MeldeFen.Match3.Code.Mechanic
{
    public interface IMechanic
    {
        void Toggle();
        void ShiftToggle();
        void Clear();
        void SetArgs(JsonArgs args);
        void LoadArgs(JsonArgs args);
        string MechanicKey { get; }
        bool OnPop();
        int ContainerLevel();
        bool Rotate();
        string SaveThisMechanicArgsImplicitly();
        void OnShiftPlus();
        void OnShiftMinus();
        void OnCtrlPlus();
        void OnCtrlMinus();
    }
}
