/*
 * Path cover mechanic whose level is 0 or 1. Its view update first redraws the shared cover part
 * from the DogPathMechanicNode covers. It then sends UpdateMechanicView with the cell point to
 * every part of the cell, skipping parts without that method.
 */
using Gamelogic.Extensions;
using MeldeFen.Match3.Token;
using UnityEngine;
using MeldeFen.Match3.Code.Mechanic.Node;
using Assets.Scripts.Json;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    public class PathCellIntMechanic : AbstractCellIntMechanic
    {
        public PathCellIntMechanic(CellController cell) : base(cell) { }

        protected override void UpdateMechanicView()
        {
            CoverCellIntMechanic.UpdateCoverView(Cell, "cover", IntValue, DogPathMechanicNode.Instance.Covers);
            foreach(var item in Cell.parts.Values)
            {
                item.SendMessage("UpdateMechanicView", Cell.Point, SendMessageOptions.DontRequireReceiver);
            }
        }

        public override string MechanicKey
        {
            get
            {
                return "PathCell";
            }
        }

        public override int ValuesLimit
        {
            get
            {
                return 2;
            }
        }

        public override void OnCtrlPlus()
        {
            // Both editor keys clamp to 0..1, so plus on level 1 stays 1 and minus on 0 stays 0.
            IntValue = Mathf.Clamp(IntValue + 1, 0, 1);
        }

        public override void OnCtrlMinus()
        {
            IntValue = Mathf.Clamp(IntValue - 1, 0, 1);
        }
    }
}
