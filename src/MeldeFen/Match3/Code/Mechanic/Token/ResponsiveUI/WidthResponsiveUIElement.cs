/*
 * Exposes the UI controller's width handler as this element's integer-value callback.
 */
using UnityEngine;
using System;
using MeldeFen.Match3.Token;

namespace MeldeFen.Match3.Code.Mechanic.Token.ResponsiveUI
{
    public class WidthResponsiveUIElement : MonoBehaviour, IResponsiveUIElement
    {
        public Action<int> GetChangeValueAction()
        {
            // Binds to the controller instance present at call time.
            return M3UIController.Instance.ChangeW;
        }
    }
}
