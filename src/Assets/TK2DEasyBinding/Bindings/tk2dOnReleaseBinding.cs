/*
 * Attaches a bound Action to the OnRelease event of the tk2dUIItem on this GameObject. Init has to
 * run first.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dOnReleaseBinding : tk2dBinding
    {
        private           tk2dUIItem          tk2dUiItem;
        private readonly  List<Action>        delegates = new List<Action>();

        public override void Init()
        {
            tk2dUiItem         = GetComponent<tk2dUIItem>();
        }

        public override void Set(object value)
        {
            this.Set((Action)value);
        }

        // ReSharper disable once MemberHidesStaticFromOuterClass
        public void Set(Action action)
        {
            // Handlers attached by earlier Set calls are detached before the new one is added.
            delegates.ForEach(a => tk2dUiItem.OnRelease -= a);
            tk2dUiItem.OnRelease += action;
            delegates.Add(action);
        }
    }
}
