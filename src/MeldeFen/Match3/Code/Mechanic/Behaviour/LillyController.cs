/*
 * Shows a lily pad whose sprite follows ClosedLevel, and after each completed move raises it from
 * level 1 to 2 if it was not lowered during that move. The setter counts drops in _levelPops and
 * switches for good to the first sprite table once any level above zero is set. OnMoveCompleted,
 * subscribed to M3Core only while enabled, reads and resets that counter, then refreshes the
 * parent cell's arrow mechanic.
 */
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using Gamelogic.Extensions;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Behaviour
{
    public class LillyController : MonoBehaviour {
        static string[] spriteNames = new string[] { "UnfoldingLillyPad_3", "UnfoldingLillyPad_2", "UnfoldingLillyPad_1" };
        static string[] spriteNamesNoTriple = new string[] { "LillyPad3", "UnfoldingLillyPad_3", "UnfoldingLillyPad_2" };

        public tk2dSprite sprite;

        int _closedLevel;

        int _levelPops = 0;

        bool _isTriple;

        public int ClosedLevel
        {
            get
            {
                return _closedLevel;
            }
            set
            {
                if(value < _closedLevel)
                {
                    _levelPops++;
                }
                _closedLevel = value;
                if(_closedLevel > 0)
                {
                    _isTriple = true;
                }
				string[] activeSpriteNamesArray = _isTriple ? spriteNames : spriteNamesNoTriple;
                // The level indexes a three-entry table, so only 0, 1 and 2 are valid.
                sprite.SetSprite(activeSpriteNamesArray[_closedLevel]);
            }
        }

        void OnEnable()
        {
            Singleton<M3Core>.Instance.MoveCompletedEvent += OnMoveCompleted;
        }

        void OnDisable()
        {
            Singleton<M3Core>.Instance.MoveCompletedEvent -= OnMoveCompleted;
        }

        void OnMoveCompleted(string arg)
        {
            if(_levelPops == 0 && ClosedLevel == 1)
            {
                ClosedLevel = 2;
                var arrow = transform.parent.GetComponent<CellController>().GetMechanic<ArrowCellIntMechanic>();
                arrow.UpdateView();
            }
            _levelPops = 0;
        }
    }
}
