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
        private float baseScaleX;

        public override void Init()
        {
            base.Init();
            baseScaleX = textMesh.scale.x;
        }

        public override void Set(object value)
        {
            base.Set(value);
            // Each value is measured from the x scale the text mesh had at Init, so a short text
            // after a long one gets its width back.
            textMesh.scale = new Vector3(baseScaleX, textMesh.scale.y, textMesh.scale.z);

            var aFitWidth = textMesh.GetEstimatedMeshBoundsForString(fixedWidthText).size.x;
            var aNewWidth = textMesh.GetEstimatedMeshBoundsForString(textMesh.text).size.x;
            
            if (aNewWidth > aFitWidth)
            {
                var aScale = textMesh.scale;
                textMesh.scale = new Vector3(aScale.x * (aFitWidth / aNewWidth), aScale.y, aScale.z);
            }
        }
    }
}
