using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Assets.TK2DEasyBinding.Bindings
{
    /// <summary>
    /// Runs the handler on the first click after Set, then drops it; later clicks do nothing until
    /// Set is called again.
    /// </summary>
    public class tk2dOnClickOnceBinding : tk2dBinding
    {
        private          tk2dUIItem          tk2dUiItem;
        private          Action              currentValue;
        private readonly List<Action>        delegates = new List<Action>();

        public override void Init()
        {
            tk2dUiItem         = GetComponent<tk2dUIItem>();
            tk2dUiItem.OnClick += Run;
        }

        public override void Set(object value)
        {
            this.Set((Action)value);
        }

        public override object Value()
        {
            return currentValue;
        }
        
        // ReSharper disable once MemberHidesStaticFromOuterClass
        public void Set(Action action)
        {
            delegates.Clear();
            // Null removes the handler.
            if (action != null)
                delegates.Add(action);
            currentValue = action;
        }

        private void Run()
        {
            // Runs a copy and clears first, so a handler that calls Set here keeps the new handler.
            var aList = new List<Action>(delegates);
            delegates.Clear();
            foreach (var aAction in aList)
                aAction();
        }        
    }
}
