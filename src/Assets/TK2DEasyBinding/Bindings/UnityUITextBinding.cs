/*
 * Binds a string to the Text component that Init finds; Init must run before Set or Value.
 */
using UnityEngine.UI;

namespace Assets.TK2DEasyBinding.Bindings
{
    public class UnityUITextBinding : tk2dBinding
    {
        private Text textMesh;

        public override void Init()
        {
            textMesh = GetComponent<Text>();
        }

        public override void Set(object value)
        {
            Set((string)value);
        }

        private void Set(string value)
        {
            // Null is stored as an empty string, so Value() then returns "" and not null.
            textMesh.text = value ?? string.Empty;
        }

        public override object Value()
        {
            return textMesh.text;
        }
    }
}
