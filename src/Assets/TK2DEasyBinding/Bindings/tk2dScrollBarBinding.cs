/*
 * Reads and writes the Value of the tk2dUIScrollbar on this GameObject. Init has to run before Set
 * or Value.
 */
namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dScrollBarBinding : tk2dBinding
    {
        private tk2dUIScrollbar scrollbar;
        
        public override void Init()
        {
            scrollbar = GetComponent<tk2dUIScrollbar>();
        }

        public override void Set(object value)
        {
            // Only a boxed float unboxes here. A boxed int or double throws InvalidCastException.
            this.Set((float) value);
        }

        public void Set(float value)
        {
            scrollbar.Value = value;
        }
        
        public override object Value()
        {
            return scrollbar.Value;
        }
    }
}
