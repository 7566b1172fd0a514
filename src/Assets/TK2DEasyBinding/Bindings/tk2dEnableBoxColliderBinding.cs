/*
 * Turns the BoxCollider on this GameObject on or off from a bound bool. Inverted can flip the
 * value first, and Init has to run before Set.
 */
using UnityEngine;


// ReSharper disable once CheckNamespace
namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dEnableBoxColliderBinding : tk2dBinding
    {
        private          bool        currentValue;
        private          BoxCollider component;
        public           bool        Inverted;

        public void Set(bool value)
        {
            if (Inverted)
                value = !value;
            component.enabled= value;
            // The value stored is the one after inversion, so Value reports the collider's state.
            // With Inverted set, Set(true) disables the collider and Value() returns false.
            currentValue = value;
        }

        public override void Init()
        {
            component = gameObject.GetComponent<BoxCollider>();                
        }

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
