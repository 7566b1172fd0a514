/*
 * Base for wrapped item lists whose clicks clear the editor selection, then select the bound UI
 * item and give it the clicked object's change action when it has one.
 */
using System.Linq;
using MeldeFen.Match3.Code.Mock;
using UnityEngine;
using UnityEngine.UI;
using System.Linq.Expressions;
using Assets.TK2DEasyBinding.Bindings;
using Gamelogic.Extensions;

public abstract class AbstractResponsiveWrappedItems<T> : MyWrappedItems<T>
{
    protected AbstractResponsiveWrappedItems()
    {
    }

    protected override void OnClick(tk2dOnClickBinding binding, GameObject go, T key)
    {
        Singleton<M3Core>.Instance.EditorUtils.ClearSelection();
        var selectable = binding.GetComponent<SelectableUIItem>();
        var target = go.GetComponent<MeldeFen.Match3.Token.IResponsiveUIElement>();
        // Without a responsive element, the item keeps its previous ChangeValue.
        if (target != null)
            selectable.ChangeValue = target.GetChangeValueAction();
        selectable.Select();
    }
}
