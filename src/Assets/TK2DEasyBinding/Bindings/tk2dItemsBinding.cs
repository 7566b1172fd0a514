/*
 * Supplies AbstractItemsBinding with the item prefab, the width and height of one item, and an
 * optional scrollable area whose content length gets updated.
 */
using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings
{
    /// <summary>
    /// Используать для множественного байндинга.
    /// 
    /// ВНИМАНИЕ!
    /// tk2dUIScrollableArea нужно добавить вручную на уровень выше байндинга 
    /// в случае использования скроллируемого списка.
    /// </summary>
    public class tk2dItemsBinding : AbstractItemsBinding
    {
        public tk2dUILayout         PrefabItem;
        public tk2dUIScrollableArea ScrollableArea;

        protected override float ItemWidth
        {
            get { return SizeDelta.x; }
        }

        protected override float ItemHeight
        {
            get { return SizeDelta.y; }
        }

        /// <summary>
        /// The prefab layout's extent. For bounds from (0,0,0) to (120,30,0), ItemWidth is 120 and
        /// ItemHeight is 30.
        /// </summary>
        private Vector3 SizeDelta
        {
            get { return PrefabItem.GetMaxBounds() - PrefabItem.GetMinBounds(); }
        }

        public override GameObject Prefab
        {
            get { return PrefabItem.gameObject; }
        }

        protected override void ResetScrollableArea()
        {
            // Without a ScrollableArea, resetting and resizing do nothing.
            if (ScrollableArea != null)
                ScrollableArea.ContentLength = 0;
        }

        protected override void IncScrollableAreaLength()
        {
            // Sets ContentLength to the total that ContentLength() computes, not to the old value
            // plus one item.
            if (ScrollableArea != null)
                ScrollableArea.ContentLength = ContentLength();
        }
    }
}
