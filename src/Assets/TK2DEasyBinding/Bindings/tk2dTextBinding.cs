/*
 * Shows any bound value as text in the tk2dTextMesh on this GameObject, and reads the text back
 * through Value.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dTextBinding : tk2dBinding
    {
        protected  tk2dTextMesh textMesh;

        public override void Init()
        {
            textMesh   = GetComponent<tk2dTextMesh>();
        }
        
        public override void Set(object value)
        {
            // Non-null values are shown through ToString, so a boxed 5 shows as "5".
            this.Set(value != null ? value.ToString() : null);
        }

        private void Set(string value)
        {
            // Null shows as empty text.
            textMesh.text = value ?? string.Empty;
        }

        public override object Value()
        {
            return textMesh.text;
        }
    }
}
