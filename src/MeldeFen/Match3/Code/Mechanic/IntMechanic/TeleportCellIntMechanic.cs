/*
 * Base for cell mechanics that link teleport cells by a shared number. The number is stored next
 * to the mechanic's int value, loaded from and saved to the level's JSON args, and pushed to the
 * teleport UI on every assignment. Editor toggles and shift steps also ask the teleport controller
 * to rebuild its links.
 */
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    public abstract class TeleportCellIntMechanic : AbstractCellIntMechanic
    {
        protected TeleportCellIntMechanic(CellController cell) : base(cell)
        {
        }

        private int _teleportNumber;
        public int TeleportNumber
        {
            get { return _teleportNumber; }
            set
            {
                // Values below 1 are raised to 1, so the Clear below stores 1, not 0, and still
                // refreshes the cell's teleport label.
                _teleportNumber = Mathf.Clamp(value, 1, int.MaxValue);
                M3Core.Instance.TechUtils.UpdateTeleportUI(Cell, _teleportNumber);
            }
        }

        protected override void LoadArgsInternal(Assets.Scripts.Json.JsonArgs args)
        {
            base.LoadArgsInternal(args);
            TeleportNumber = args.mechArgs[MechanicKey]["teleportNumber"];
        }

        public override void SetArgs(Assets.Scripts.Json.JsonArgs args)
        {
            base.SetArgs(args);
            // Cells whose mechanic is off write no teleportNumber entry.
            if (IntValue == 0) return;
            args.mechArgs[MechanicKey]["teleportNumber"] = TeleportNumber;
        }

        public override void Clear()
        {
            base.Clear();
            TeleportNumber = 0;
        }

        public override void Toggle()
        {
            base.Toggle();
            M3Core.Instance.TeleportController.UpdateTeleports();
        }

        public override void OnShiftPlus()
        {
            // Shift steps stay within 1..15, so 15 + 1 stays 15 and 1 - 1 stays 1.
            TeleportNumber = Mathf.Clamp(TeleportNumber + 1, 1, 15);
            M3Core.Instance.TeleportController.UpdateTeleports();
            M3Core.Instance.EditorUtils.OnChange();
        }

        public override void OnShiftMinus()
        {
            TeleportNumber = Mathf.Clamp(TeleportNumber - 1, 1, 15);
            M3Core.Instance.TeleportController.UpdateTeleports();
            M3Core.Instance.EditorUtils.OnChange();
        }
    }
}
