/*
 * Exposes the UI controller's step handler as this element's integer-value callback.
 */
using UnityEngine;
using System;
using MeldeFen.Match3.Token;

namespace MeldeFen.Match3.Code.Mechanic.Token.ResponsiveUI
{
    public class MovesResponsiveUIElement : MonoBehaviour, IResponsiveUIElement
    {
        public Action<int> GetChangeValueAction()
        {
            // Binds to the controller instance present when this is called.
            return M3UIController.Instance.ChangeSteps;
        }
    }
}
