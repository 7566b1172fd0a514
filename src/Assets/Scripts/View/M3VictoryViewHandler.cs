/*
 * Shows the victory view and sends its Next button to an IVictoryViewBehavior; the parameterless
 * Open uses the match-3 behaviour singleton.
 */
using System;
using System.Linq.Expressions;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.View.Attribute;
using Assets.Scripts.View.VictoryViewBehaviour;

namespace Assets.Scripts.View
{
    /// <summary>
    /// The level is won; what Next does is the behaviour's.
    /// </summary>
    [BindingValue("M3VictoryView")]
    public class M3VictoryViewHandler : MyViewHandler<M3VictoryViewHandler>
    {
        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => M3VictoryView.IsVisible; }
        }

        public override void Open()
        {
            Open(SimpleSingleton<M3VictoryViewBehavior>.Instance);
        }

        public void Open(IVictoryViewBehavior behaviour)
        {
            OpenSelf();
            SetOnClick(() => M3VictoryView.Next, () =>
            {
                // The view is unbound and closed before the behaviour runs, so a view the
                // behaviour opens comes after this one's Close.
                UnbindAll();
                Close();
                behaviour.OnClickNext();
            });
        }
    }
}
