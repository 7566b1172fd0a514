/*
 * Scales this GameObject uniformly in x and y from a bound float or numeric string, keeps z at 1,
 * and remembers the last scale for Value.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dTransformScaleBinding : tk2dBinding
    {
        /// <summary>
        /// Value returns this field, so it reports its serialized value until Set is first called.
        /// </summary>
        public float Scale;
        public void Set(float value)
        {
            gameObject.transform.localScale = new Vector3(value, value, 1);
            Scale                       = value;
        }

        public override void Init()
        {
        }

        public override object Value()
        {
            return Scale;
        }

        public override void Set(object value)
        {
            // float.Parse follows the current culture and throws on text it cannot parse. A value
            // that is neither a string nor a boxed float fails the cast.
            var aStrVal = value as string;
            if (aStrVal != null)
                this.Set(float.Parse(aStrVal));
            else
                this.Set((float) value);
        }
    }
}
