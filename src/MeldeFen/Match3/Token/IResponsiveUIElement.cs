/*
 * Supplies an Action<int> through which a new value is passed to the element.
 */
using System;

namespace MeldeFen.Match3.Token
{
    public interface IResponsiveUIElement
    {
        Action<int> GetChangeValueAction();
    }
}
