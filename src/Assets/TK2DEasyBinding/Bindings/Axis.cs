/*
 * Selects the Y or X axis; Y is declared first, so default(Axis) is Y.
 */
using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings {
    public enum Axis {
        Y, X
    }
}
