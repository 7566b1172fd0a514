/*
 * Lets a bound value swap the handler this binding keeps on the OnScroll event of the
 * tk2dUIScrollbar on the same GameObject. Init finds the scrollbar and has to run before Set.
 */
using System;
using System.Collections.Generic;

namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dOnScrollBinding : tk2dBinding
    {
        private          tk2dUIScrollbar                  scrollbar;
        private          Action<tk2dUIScrollbar>          currentValue;
        private readonly List<Action<tk2dUIScrollbar>>    delegates = new List<Action<tk2dUIScrollbar>>();

        public override void Init()
        {
            scrollbar = GetComponent<tk2dUIScrollbar>();
        }

        public override void Set(object value)
        {
            // A value that is not an Action<tk2dUIScrollbar> throws InvalidCastException here.
            this.Set((Action<tk2dUIScrollbar>)value);
        }
        
        private void Set(Action<tk2dUIScrollbar> action)
        {
            // Every handler this binding attached earlier is detached first, so only the newest
            // one stays subscribed.
            delegates.ForEach(a => scrollbar.OnScroll -= a);
            delegates.Clear();
            scrollbar.OnScroll += action;
            delegates.Add(action);
            currentValue = action;
        }


    }
}
