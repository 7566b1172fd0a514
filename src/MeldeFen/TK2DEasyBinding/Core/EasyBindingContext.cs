/*
 * Component that carries a Name string for a binding context.
 */
using UnityEngine;

namespace MeldeFen.TK2DEasyBinding.Core {
	public class EasyBindingContext : MonoBehaviour {
        public string Name;
    }
}
