/*
 * Shows a colors value in the UpItems area: UpdateValue stores the text and refreshes the entry
 * keyed "Colors", whose text and editor icon the base class reads back through the two overridden
 * getters.
 */
using System.Linq.Expressions;
using Assets.MeldeFen.Match3;
using Assets.TK2DEasyBinding.Bindings;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Mock;
using UnityEngine;


namespace MeldeFen.Match3.Code.Mock {
	public class ResponsiveColorsWrappedItem : AbstractResponsiveWrappedItems<string> {

		private const string Key = "Colors";
		private string		_textValue;
		readonly Expression<System.Func<object>> _pathExpression = () => M3UIView.UpItems;
		protected override Expression<System.Func<object>> PathExpression => _pathExpression;

		protected override string GetTextByTarget(string key) {
			return _textValue;
		}

		protected override GameObject GetGOByTarget(string key) {
			return EditorMechanicNode.Instance.ColorsIcon;
		}

		public void UpdateValue(string textValue) {
			// Stored before UpdateItem so that the refresh reads the new text.
			_textValue = textValue;
			UpdateItem(Key);
		}
	}
}
