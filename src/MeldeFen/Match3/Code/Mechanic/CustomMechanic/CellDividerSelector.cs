/*
 * Positions a selector marker over a cell and forwards level changes for the border between two
 * grid points to the divider node. SetPosition must come before ChangeValue, since it stores the
 * two points that every change targets.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.CustomMechanic
{
    public class CellDividerSelector
    {
        public Transform Instance;
        private RectPoint _p1;
        private RectPoint _p2;

        public void SetPosition(CellController cell, int index, RectPoint p1, RectPoint p2)
        {
            _p1 = p1;
            _p2 = p2;
            Instance.transform.position = cell.transform.position;
            // Each index turns the marker a further 90 degrees clockwise, the same convention the
            // divider sprites use.
            Instance.transform.SetRotationZ(-90 * index);
            AddFirstLevelAutomatically();
        }

        private void AddFirstLevelAutomatically()
        {
            // Only creates a divider where none exists, so placing the selector on an existing
            // border leaves its level unchanged.
            if (!CellDividersMechanicNode.IsThereBorderBetween(_p1, _p2))
            {
                AbstractMechanicNode<CellDividersMechanicNode>.Instance.IncBorderBetween(_p1, _p2, 1);
                AbstractMechanicNode<CellDividersMechanicNode>.Instance.IncBorderBetween(_p1, _p2, 1);
                AbstractMechanicNode<CellDividersMechanicNode>.Instance.IncBorderBetween(_p1, _p2, 1);
                AbstractMechanicNode<CellDividersMechanicNode>.Instance.IncBorderBetween(_p1, _p2, 1);
            }    
        }
        

        public void SetVisible(bool isVisible)
        {
            Instance.gameObject.SetActive(isVisible);
        }

        public void ChangeValue(int delta)
        {
            AbstractMechanicNode<CellDividersMechanicNode>.Instance.IncBorderBetween(_p1, _p2, delta);
        }
    }
}
