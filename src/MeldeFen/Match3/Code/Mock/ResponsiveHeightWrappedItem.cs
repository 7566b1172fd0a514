/*
 * Shows the board height in the BoardItems area: UpdateValue reads height from the M3Core
 * singleton as text and refreshes the entry keyed "Height", which the base class fills through the
 * two getters.
 */
using System.Linq.Expressions;
using Assets.MeldeFen.Match3;
using Assets.TK2DEasyBinding.Bindings;
using MeldeFen.Match3.Code.Mechanic.Node;
using Gamelogic.Extensions;
using UnityEngine;


namespace MeldeFen.Match3.Code.Mock {
	public class ResponsiveHeightWrappedItem : AbstractResponsiveWrappedItems<string> {

		private const string Key = "Height";
		private string		_textValue;
		readonly Expression<System.Func<object>> _pathExpression = () => M3UIView.BoardItems;
		protected override Expression<System.Func<object>> PathExpression => _pathExpression;

		protected override string GetTextByTarget(string key) {
			// Every key gets the last stored text, which is null until UpdateValue first runs.
			return _textValue;
		}

		protected override GameObject GetGOByTarget(string key) {
			return EditorMechanicNode.Instance.HeightIcon;
		}

		public void UpdateValue() {
			_textValue = Singleton<M3Core>.Instance.height.ToString();
			UpdateItem(Key);
		}
	}
}
