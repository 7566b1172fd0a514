/*
 * Turns a tk2dUIDragItem on or off from a bound bool.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dUIDragItemBinding : tk2dBinding
    {
        private          bool        currentValue;

        /// <summary>
        /// Init looks nothing up, so this field must be set before Set is called.
        /// </summary>
        public tk2dUIDragItem Component;


        public void Set(bool value)
        {
            Component.enabled = value;
            currentValue = value;
        }

        public override void Init()
        {        
        }

        /// <summary>
        /// Returns the last bool given to Set, which is false before any call.
        /// </summary>
        public override object Value()
        {
            return currentValue;
        }

        public override void Set(object value)
        {
            this.Set((bool) value);
        }
    }
}
