/*
 * Holds one bound list item: its data object, its bindings and its tk2dUILayout.
 */
using Assets.TK2DEasyBinding.Core;
using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dItemBinding 
    {
        public object       Item { get; set; }        
        public AllBindings  Bindings { get; set; }
        public tk2dUILayout GameObject { get; set; }
        public Vector3      Size
        {
            // For example, bMin (0,0,0) and bMax (100,40,0) give a Size of (100,40,0).
            get { return GameObject.bMax - GameObject.bMin; }
        }
    }
}
