/*
 * Drives the loading screen's visibility through the LoadingView.IsVisible binding key; the
 * handler adds no other behaviour.
 */
using System;
using System.Linq.Expressions;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using MeldeFen.TK2DEasyBinding.MonoView;

namespace View {
    public class LoadingView {
        public static object IsVisible;
    }

    public class LoadingViewHandler : MyViewHandler<LoadingViewHandler> {

        protected override Expression<Func<object>> propertyExpression {
            get { return () => LoadingView.IsVisible; }
        }
    }
}
