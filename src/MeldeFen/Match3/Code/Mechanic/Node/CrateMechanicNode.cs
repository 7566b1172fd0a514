/*
 * Holds the crate prefabs, wood debris and wood impact sound, and acts as an editor shortcut while
 * enabled. With Shift held, a mouse scroll over the current cell changes a nonzero crate value
 * within its limit and marks the scroll as handled.
 */
using UnityEngine;
using MeldeFen.Match3.Code.Pool;
using  Gamelogic.Extensions;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class CrateMechanicNode : MechanicNode<CrateMechanicNode>
    {
        [PoolIt(Preload = 20)]
        public Transform[] Crates;
        [PoolIt(Preload = 70)]
        public Transform WoodDebris;

        public AudioClip WoodImpact;

        private void OnEnable()
        {
            // This subscription pairs with the removal in OnDisable, so a disabled node gets no
            // scroll calls.
            M3Core.Instance.MouseScrollEvent += OnMouseScroll;
        }

        private void OnDisable()
        {
            M3Core.Instance.MouseScrollEvent -= OnMouseScroll;
        }

        private void OnMouseScroll(int value, M3Core.SomeState state)
        {
            if (!M3Core.IsShiftPressed())
            {
                return;
            }
            // Another handler has already used this scroll, so it is not applied twice.
            if (state.isDone)
            {
                return;
            }            
            CellController cell = M3Core.Instance.EditorUtils.CurrentCell;
            if (cell == null || cell.Token == null)
            {
                return;
            }            
            var token = cell.Token;
            if (!token.ContainsMechanic("Crate"))
            {
                return;
            }
            var crateMechanic = token.GetMechanic<CrateIntMechanic>();
            // A crate value of zero is left alone, so scrolling never raises a crate from zero.
            if (crateMechanic.IntValue == 0)
            {
                return;
            }            
            // The value is clamped to 0..ValuesLimit-1. For example, with a limit of 3, value 2
            // scrolled by +1 stays 2, and value 1 scrolled by -1 becomes 0, after which later
            // scrolls are ignored.
            crateMechanic.IntValue = Mathf.Clamp(crateMechanic.IntValue + value, 0, crateMechanic.ValuesLimit - 1);
            crateMechanic.UpdateTarget();
            M3Core.Instance.UIController.OnChange();
            // Marks the scroll as consumed for any handler that runs after this one.
            state.isDone = true;
        }
    }
}
