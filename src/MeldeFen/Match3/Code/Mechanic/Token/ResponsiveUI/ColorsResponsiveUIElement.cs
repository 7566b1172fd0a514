/*
 * Exposes the UI controller's colour handler as this element's integer-value callback.
 */
using UnityEngine;
using System;
using MeldeFen.Match3.Token;

namespace MeldeFen.Match3.Code.Mechanic.Token.ResponsiveUI
{
    public class ColorsResponsiveUIElement : MonoBehaviour, IResponsiveUIElement
    {
        public Action<int> GetChangeValueAction()
        {
            // Binds to the controller instance present when this is called.
            return M3UIController.Instance.ChangeColors;
        }
    }
}
