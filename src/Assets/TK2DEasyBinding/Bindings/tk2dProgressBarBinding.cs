/*
 * Reads and writes the Value of the tk2dUIProgressBar on this GameObject. Init has to run first.
 */
namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dProgressBarBinding : tk2dBinding
    {
        private tk2dUIProgressBar bar;
        
        public override void Init()
        {
            bar = GetComponent<tk2dUIProgressBar>();
        }

        public override void Set(object value)
        {
            // Only a boxed float unboxes here. A boxed int or double throws InvalidCastException.
            this.Set((float) value);
        }

        public void Set(float value)
        {
            bar.Value = value;
        }
        
        public override object Value()
        {
            return bar.Value;
        }
    }
}
