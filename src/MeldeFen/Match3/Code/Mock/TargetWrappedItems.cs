/*
 * Makes each entry in the Targets view clickable: a click clears the editor selection, finds the
 * collectable mechanic on the clicked object or on its holder, and selects the entry with a
 * value-change action built from that mechanic.
 */
using System.Linq;
using System.Linq.Expressions;
using Assets.MeldeFen.Match3;
using Assets.TK2DEasyBinding.Bindings;
using MeldeFen.Match3.Code.Mechanic.Token.Collectable;
using MeldeFen.Match3.Code.Mechanic.Token.ResponsiveUI;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using MeldeFen.TK2DEasyBinding.Extensions;
using Gamelogic.Extensions;
using UnityEngine;


namespace MeldeFen.Match3.Code.Mock {

	public class TargetWrappedItems : AbstractTargetWrappedItems {
		readonly Expression<System.Func<object>> _pathExpression = () => M3UIView.Targets;
		protected override Expression<System.Func<object>> PathExpression => _pathExpression;

		protected override void OnClick(tk2dOnClickBinding binding, GameObject go, PuzzleTargetInst key) {
			Gamelogic.Extensions.Singleton<M3Core>.Instance.EditorUtils.ClearSelection();
			var item = binding.GetComponent<SelectableUIItem>();
			var token = go.GetComponent<ICollectableMechanic>();
			if (token == null) {
				var holder = go.GetComponent<IColleclableHolder>();
				if (holder != null) {
					token = holder.Collectable;
				}
			}
			// With no collectable found, the entry stays unselected, though the editor selection
			// has already been cleared.
			if (token != null) {
				IResponsiveUIElement targetResponsive = new TargetResponsiveUIElement(token);
				// Set before Select so that the selected entry carries this target's action.
				item.ChangeValue = targetResponsive.GetChangeValueAction();
				item.Select();
			}
		}
	}
}
