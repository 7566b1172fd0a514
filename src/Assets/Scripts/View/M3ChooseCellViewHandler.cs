/*
 * Drives the cell-choosing view, which is bound through M3ChooseCellView.IsVisible and drawn at
 * z-order 2, and shows the board's pickaxe button as pressed while the view is open and as normal
 * once it closes.
 */
using System;
using System.Linq.Expressions;
using Assets.Scripts.View.Attribute;

namespace Assets.Scripts.View {
    public class M3ChooseCellView {
        public static object IsVisible;
    }

    [BindingValue("M3ChooseCellView")]
    public class M3ChooseCellViewHandler : MyViewHandler<M3ChooseCellViewHandler> {
        protected override Expression<Func<object>> propertyExpression {
            get { return () => M3ChooseCellView.IsVisible; }
        }

        /// <summary>
        /// Returning true without calling Close consumes the back press and leaves the view open.
        /// </summary>
        public override bool OnBackButton() {
            return true;
        }

        public override int ZOrder {
            get { return 2; }
        }

        public override void Open() {
            base.Open();

            binding.SetSprite(() => M3BoardView.PickaxeSprite, "LeftRightButtonBGPressed");
        }

        public override void Close() {
            base.Close();

            binding.SetSprite(() => M3BoardView.PickaxeSprite, "LeftRightButtonBG");
        }
    }
}
