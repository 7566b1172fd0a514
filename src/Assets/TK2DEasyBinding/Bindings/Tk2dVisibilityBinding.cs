/*
 * Binds a bool to whether its game object is active, with Inverted flipping the value before it is
 * applied.
 */
using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dVisibilityBinding : tk2dBinding
    {
        public bool Inverted;
        private bool currentValue;

        public void Set(bool value)
        {
            if (Inverted)
            {
                value = !value;
            }
            gameObject.SetActive(value);
            currentValue = value;
        }

        public override void Init()
        {

        }

        /// <summary>
        /// currentValue holds the applied active state, so flipping it back returns the value that
        /// was bound: with Inverted set, Set(true) deactivates the object and Value() still gives
        /// true.
        /// </summary>
        public override object Value()
        {
            if(Inverted)
                return !currentValue;
            return currentValue;
        }

        public override void Set(object value)
        {
            Set((bool)value);
        }
    }
}
