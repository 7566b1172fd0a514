/*
 * Supplies the Unity UI parts of the items binding: the prefab to clone, a fixed item size of 600
 * by 200, and a RectTransform whose height grows as items are added and returns to zero on reset.
 */
using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings
{
    public class UnityUIItemsBinding : AbstractItemsBinding
    {

        protected override float ItemWidth { get { return 600; } }
        protected override float ItemHeight { get { return 200; } }

        public GameObject PrefabItem;
        public RectTransform ScrollableArea;

        public override GameObject Prefab
        {
            get { return PrefabItem.gameObject; }
        }

        protected override void IncScrollableAreaLength()
        {
            // ScrollableArea is optional; when it is unset, the area is not resized.
            if (ScrollableArea != null)
            {
                // sizeDelta is a struct, so it is copied, changed and then assigned back.
                var size = ScrollableArea.sizeDelta;
                size.y += Side;
                ScrollableArea.sizeDelta = size;
            }
        }

        protected override void ResetScrollableArea()
        {
            if (ScrollableArea != null)
            {
                var size = ScrollableArea.sizeDelta;
                size.y = 0;
                ScrollableArea.sizeDelta = size;
            }
        }
    }
}
