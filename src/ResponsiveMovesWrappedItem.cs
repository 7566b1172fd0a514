/*
 * Shows a moves-left value in the UpItems area: UpdateValue stores the text and refreshes the
 * entry keyed "Moves", which reads back the text and the MovesLeftIcon through the overridden
 * getters.
 */
using System.Linq.Expressions;
using Assets.MeldeFen.Match3;
using Assets.TK2DEasyBinding.Bindings;
using MeldeFen.Match3.Code.Mechanic.Node;
using UnityEngine;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Example;


public class ResponsiveMovesWrappedItem : AbstractResponsiveWrappedItems<string> {

	private const string Key = "Moves";
	private string		_textValue;
	readonly Expression<System.Func<object>> _pathExpression = () => M3UIView.UpItems;
	protected override Expression<System.Func<object>> PathExpression => _pathExpression;

	protected override string GetTextByTarget(string key) {
		// Any key returns the last stored text.
		return _textValue;
	}

	protected override GameObject GetGOByTarget(string key) {
		return EditorMechanicNode.Instance.MovesLeftIcon;
	}

	public void UpdateValue(string textValue) {
		_textValue = textValue;
		UpdateItem(Key);
	}
}
