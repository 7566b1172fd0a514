/*
 * Ties the digger board screen's visibility to the DiggerBoardView.IsVisible binding key, and on
 * opening builds the DiggerGameController found on the same game object.
 */
using System;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.View.Attribute;
using MeldeFen.Match3.Code.Mock;
using MeldeFen.Match3.Code.Puzzle;
using MeldeFen.TK2DEasyBinding.MonoView;
using System.Linq.Expressions;

namespace Assets.Scripts.View {
    public class DiggerBoardView {
        public static object IsVisible;
    }

    [BindingValue("DiggerBoardView")]
    public class DiggerBoardViewHandler : MyViewHandler<DiggerBoardViewHandler> {

        protected override Expression<Func<object>> propertyExpression {
            get { return () => DiggerBoardView.IsVisible; }
        }

        public override bool OnBackButton() {
            Close();
            // Back from the board always returns to the title screen, and returning true reports
            // the press as handled.
            Attribute.Views.Get<TitleViewHandler>().Open();
            return true;
        }

        public override void Open() {
            base.Open();
            gameObject.GetComponent<DiggerGameController>().Build();
        }
    }
}
