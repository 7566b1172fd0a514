/*
 * Runs one replaceable handler each time the tk2dUIItem on this GameObject is clicked. Init
 * subscribes Run to OnClick once, and Set only changes the delegate list that Run reads.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dOnClickBinding : tk2dBinding
    {
        private           tk2dUIItem          tk2dUiItem;
        private           Action              currentValue;
        private readonly  List<Action>        delegates = new List<Action>();

        public override void Init()
        {
            tk2dUiItem         = GetComponent<tk2dUIItem>();
            tk2dUiItem.OnClick += Run;
        }
        
        public override void Set(object value)
        {
            // Null clears the handler, so clicks do nothing after that.
            if(value == null)
            {
                delegates.Clear();
                currentValue = null;
                return;
            }
            // A handler that takes the binding is checked first. Any other non-null value has to
            // be an Action, or the cast throws.
            var aValue = value as Action<tk2dOnClickBinding>;
            if (aValue != null)
            {
                this.Set(aValue);
                return;
            }
            this.Set((Action) value);
        }

        public override object Value()
        {
            return currentValue;
        }

        private void Set(Action action)
        {
            delegates.Clear();
            delegates.Add(action);
            currentValue = action;
        }

        private void Set(Action<tk2dOnClickBinding> action)
        {
            delegates.Clear();
            // The closure passes this binding to the handler. Value then returns this wrapper, not
            // the delegate that was passed in.
            Action aFuncWrapper = () => action(this);
            delegates.Add(aFuncWrapper);
            currentValue = aFuncWrapper;
        }

        private void Run()
        {
            // Run enumerates a copy, so a handler that calls Set during the click does not change
            // the list being enumerated.
            var aList = new List<Action>(delegates);
            foreach (var aAction in aList)
                aAction();                
        }
    }
}
