using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings
{
    /// <summary>
    /// Shrinks only the x scale when the text is wider than fixedWidthText would be. Example: 150
    /// wide against a fit of 100 gives x scale × 2/3.
    /// </summary>
    public class tk2dTextFixedWidthBinding : tk2dTextBinding
    {
        public string fixedWidthText;

        public override void Set(object value)
        {
            base.Set(value);

            var aFitWidth = textMesh.GetEstimatedMeshBoundsForString(fixedWidthText).size.x;
            // The x scale is never restored, so after long text, shorter text stays narrow.
            var aNewWidth = textMesh.GetEstimatedMeshBoundsForString(textMesh.text).size.x;
            
            if (aNewWidth > aFitWidth)
            {
                var aScale = textMesh.scale;
                // Each call multiplies the current scale again, so repeated long values keep
                // shrinking it.
                textMesh.scale = new Vector3(aScale.x * (aFitWidth / aNewWidth), aScale.y, aScale.z);
            }
        }
    }
}
