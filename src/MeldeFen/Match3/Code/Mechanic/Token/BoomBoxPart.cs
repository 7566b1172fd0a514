/*
 * A placeholder token that fills one of a multi-cell host's extra cells and hands everything on to
 * that host. Init must set the host before the part is removed or popped. A neighbour pop adds the
 * host to the pop set, and the part's own pop locks the host and pops it with a 0.1 delay.
 * Removing the part from the model removes the host at its point.
 */
using UnityEngine;
using System.Collections.Generic;
using MeldeFen.Match3.Code.Control;
using DG.Tweening;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Grids;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class BoomBoxPart : AbstractToken
    {
        private AbstractToken _host;

        public BoomBoxPart()
        {
        }

        public void Init(AbstractToken host)
        {
            _host = host;
        }

        private void OnEnable()
        {
            OnRemovedFromModelEvent += OnRemoved;
            OnAddedToModelEvent += OnAdded;
        }

        private void OnAdded()
        {
        }

        private void OnRemoved()
        {
            // Removing any one part takes the whole host off the board.
            Core.RemoveByPoint(_host.Point);
        }

        private void OnDisable()
        {
            OnRemovedFromModelEvent -= OnRemoved;
            OnAddedToModelEvent -= OnAdded;
        }

        public override bool IsFixed
        {
            get { return true; }
        }

        public override bool IsInteractive
        {
            get { return false; }
        }

        public override bool CanBeRemovedByThisPop
        {
            get { return false; }
        }

        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            set.Add(_host);
        }

        protected override void OnPop()
        {
            Core.Lock(new HashSet<AbstractToken>() { _host }, "Lock");
            _host.Pop(popContext, false, 0.1f);
        }
    }
}
