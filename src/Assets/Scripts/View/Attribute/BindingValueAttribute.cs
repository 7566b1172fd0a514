/*
 * Attribute for classes that stores one view identifier string, exactly as passed, in a read-only
 * field.
 */
using MeldeFen.TK2DEasyBinding.MonoView;

namespace Assets.Scripts.View.Attribute {
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class BindingValueAttribute : System.Attribute {
        public readonly string ViewId;

        public BindingValueAttribute(string viewId) {
            ViewId = viewId;
        }
    }
}
