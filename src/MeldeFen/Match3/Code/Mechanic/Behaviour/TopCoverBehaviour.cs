/*
 * Passes each color token pop reported by M3Core to the top cover mechanic of its parent cell, but
 * only while the object is enabled. Pops are dropped when there is no parent or the parent has no
 * CellController.
 */
using Assets.Scripts;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Behaviour
{
    public class TopCoverBehaviour : MonoBehaviour
    {
        void OnEnable()
        {
            Singleton<M3Core>.Instance.ColorTokenPoppedEvent += ColorTokenPopped;
        }

        void OnDisable()
        {
            Singleton<M3Core>.Instance.ColorTokenPoppedEvent -= ColorTokenPopped;
        }

        void ColorTokenPopped(AbstractToken obj)
        {
			if (transform.parent == null) return;

			var cell = transform.parent.GetComponent<CellController>();

			if (cell == null) return;

			var cont = cell.GetMechanic<TopCoverCellIntMechanic>();
            cont.ColorTokenPopped(obj);
        }
    }
}
