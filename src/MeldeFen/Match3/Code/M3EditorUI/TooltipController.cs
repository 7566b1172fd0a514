/*
 * Shows a text tooltip while the pointer hovers over a tk2d UI item. The text object is created on
 * first use from the cell mechanic node's Text prefab, and its string is looked up in
 * M3UIController.rusTexts by the parent's tk2dTextMesh text.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using TMPro;
using UnityEngine;

namespace MeldeFen.Match3.Code.M3EditorUI
{
    public class TooltipController : MonoBehaviour
    {
        public tk2dUIItem uiItem;
        private TextMeshPro text;

        public TextMeshPro Text
        {
            get
            {
                // Created lazily, so the prefab is instantiated only on the first hover and is
                // reused after that.
                if (text == null)
                {
                    text = Instantiate(AbstractMechanicNode<CellMechanicNode>.Instance.Text, transform)
                        .GetComponentInChildren<TextMeshPro>();
                    // Places the tooltip 128 units above this object in local space.
                    text.transform.SetLocalY(128.0f);
                    var mechName = transform.parent.GetComponent<tk2dTextMesh>().text;
                    // The parent's label text is the key. A label that is missing from the
                    // dictionary throws KeyNotFoundException here.
                    text.text = M3UIController.rusTexts[mechName];
                }

                return text;
            }
            set => text = value;
        }

        private void OnEnable()
        {
            print("on-enable");
            // Subscribes on enable and unsubscribes on disable, so a disabled tooltip never reacts
            // to hover events and handlers are never added twice.
            uiItem.OnHoverOver += HoverOver;
            uiItem.OnHoverOut += HoverOut;
        }

        private void OnDisable()
        {
            uiItem.OnHoverOver -= HoverOver;
            uiItem.OnHoverOut -= HoverOut;
        }

        private void HoverOver()
        {
            Text.gameObject.SetActive(true);
        }

        private void HoverOut()
        {
            Text.gameObject.SetActive(false);
        }
    }
}
