/*
 * Represents one tile in the paged apparel picker. Init stores the tile's position in the apparel
 * list and spawns the apparel under apparelRoot; a click passes that position to the tree view's
 * ApparelsView and closes it.
 */
using Items.Common;
using NaughtyAttributes;
using UnityEngine;

namespace Tree
{
    public class ApparelItem : ItemController
    {
        public tk2dUIItem uiItem;
        public Transform apparelRoot;

        private int apparelIndex;

        private void OnEnable()
        {
            uiItem.OnClick += Click;
        }
        private void OnDisable()
        {
            uiItem.OnClick -= Click;
        }

        private void Click()
        {
            ApparelsView view = TreeView.Instance.ApparelsView;
            view.ApparelIndex = apparelIndex;
            view.Close();
        }

        public void Init(int i, GameObject apparel)
        {
            apparelIndex = i;
            Instantiate(apparel, apparelRoot);
        }
    }
}
