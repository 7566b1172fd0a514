/*
 * View handler whose binding path is the nested static field IsVisible, and which returns true for
 * every back-button press.
 */
using System;
using System.Linq.Expressions;
using Assets.Scripts.View.Handler;
using Assets.TK2DEasyBinding.Core;
using MeldeFen.TK2DEasyBinding.Core;

public class ExampleViewHandler : AbstractViewHandler<ExampleViewHandler>
{

    private class ExampleView
    {
        public static object IsVisible;
    }

    protected override Expression<Func<object>> propertyExpression
    {
        // The lambda becomes an expression tree that names the field; it is not run here.
        get { return () => ExampleView.IsVisible; }
    }

    public override bool OnBackButton() {
        return true;
    }
}
