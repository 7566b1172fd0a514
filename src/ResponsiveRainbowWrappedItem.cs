/*
 * Shows a rainbow token value in the UpItems area: UpdateValue stores the text and refreshes the
 * entry keyed "RainbowToken".
 */
using System.Linq.Expressions;
using Assets.MeldeFen.Match3;
using Assets.TK2DEasyBinding.Bindings;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Mock;
using Gamelogic.Extensions;
using UnityEngine;


public class ResponsiveRainbowWrappedItem : AbstractResponsiveWrappedItems<string> {

    private const string Key = "RainbowToken";
    private string		_textValue;
    readonly Expression<System.Func<object>> _pathExpression = () => M3UIView.UpItems;
    protected override Expression<System.Func<object>> PathExpression => _pathExpression;

    protected override string GetTextByTarget(string key) {
        return _textValue;
    }

    protected override GameObject GetGOByTarget(string key) {
        // The icon is looked up in M3Prefabs under the same name as Key, so renaming Key changes
        // which prefab is used.
        return Singleton<M3Prefabs>.Instance.GetGOByName(Key);
    }

    public void UpdateValue(string textValue) {
        _textValue = textValue;
        UpdateItem(Key);
    }
}
