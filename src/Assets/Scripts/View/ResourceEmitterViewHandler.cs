using System;
using System.Linq.Expressions;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using UnityEngine;
using Assets.Scripts.View.Attribute;

namespace Assets.Scripts.View
{
    public class ResourceEmitterBindingView
    {

        public static object IsVisible;
		
    }

    #region ViewHandler

    [BindingValue("ResourceEmitterView")]
    public class ResourceEmitterViewHandler : MyViewHandler<ResourceEmitterViewHandler>
    {
        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => ResourceEmitterBindingView.IsVisible; }
        }

        /// <summary>
        /// Returning false leaves the back button to other handlers instead of closing this view.
        /// </summary>
        public override bool OnBackButton()
        {
            return false;
        }

        /// <summary>
        /// Same z-order as the pause and hint pop-ups.
        /// </summary>
        public override int ZOrder
        {
            get { return 1; }
        }
    }

    #endregion
}
