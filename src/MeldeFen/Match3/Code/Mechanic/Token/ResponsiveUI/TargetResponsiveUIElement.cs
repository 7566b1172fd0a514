/*
 * Routes integer updates to the UI controller's collectable display for the one collectable
 * mechanic given at construction.
 */
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using System;

namespace MeldeFen.Match3.Code.Mechanic.Token.ResponsiveUI
{
    public class TargetResponsiveUIElement : IResponsiveUIElement
    {
        private readonly ICollectableMechanic _collectable;

        public TargetResponsiveUIElement(ICollectableMechanic collectable)
        {
            _collectable = collectable;
        }

        public Action<int> GetChangeValueAction()
        {
            // The lambda reads the controller instance on each invocation, unlike a bound method
            // group.
            return value => M3UIController.Instance.ChangeCollectableValue(_collectable, value);
        }
    }
}
