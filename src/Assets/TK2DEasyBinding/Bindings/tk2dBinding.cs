/*
 * Abstract base for components that push a value into a tk2d widget. SetAll passes one value to
 * this binding first, then to each binding registered with Add, in the order they were added.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings
{
    public abstract class tk2dBinding : MonoBehaviour
    {
        public string Path;

        protected tk2dBinding() { }
        
        public abstract void Init();
        
        /// <summary>
        /// Bindings that keep no readable state return null.
        /// </summary>
        public virtual object Value()
        {
            return null;
        }

        public abstract void Set(object value);

        public void SetAll(object value)
        {
            Set(value);
            list.ForEach(binding => binding.Set(value));
        }

        private readonly List<tk2dBinding> list = new List<tk2dBinding>();

        public void Add(tk2dBinding tk2DBinding)
        {
            list.Add(tk2DBinding);
        }

    }
}
