/*
 * Checks the binding layer end to end on a view built in code. The constructor assembles a
 * "SomeView" prefab whose children carry bindings keyed by path strings and registers it as the
 * resource "Core/SomeView", from which SomeViewHandler.Instance is expected to load the view.
 * Tests push values through EasyBinding.Instance with expressions that name SomeView's fields,
 * press tk2dUIItem components with SimulateClick, and read the results from text meshes and child
 * activity.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Assets.Scripts.View.Handler;
using Assets.TK2DEasyBinding.Bindings;
using Assets.TK2DEasyBinding.Core;
using MeldeFen.TK2DEasyBinding.Extensions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SomeView
    {
        /// <summary>
        /// These fields serve only as expression targets: "() =&gt; SomeView.Title" names the same
        /// class and field that the binding path "SomeView.Title" spells out, and the tests rely on
        /// that match.
        /// </summary>
        public static object IsVisible, Title, Price, Click, Once, List;
    }

    public class SomeViewHandler : AbstractViewHandler<SomeViewHandler>
    {
        /// <summary>
        /// Names the same SomeView.IsVisible path that the view root's visibility binding gets in
        /// the constructor.
        /// </summary>
        protected override Expression<Func<object>> propertyExpression { get { return () => SomeView.IsVisible; } }
    }

    /// <summary>
    /// Fills the list bound to SomeView.List through its row children. For example, "xb" shows
    /// "XB", is checked because it starts with "x", and is recorded in Clicked when its button is
    /// pressed.
    /// </summary>
    public class WordItems : LibWrappedItems<string>
    {
        public readonly List<string> Clicked = new List<string>();
        protected override Expression<Func<object>> PathExpression { get { return () => SomeView.List; } }
        protected override string GetTextByTarget(string key) { return key.ToUpper(); }
        protected override GameObject GetGOByTarget(string key) { return null; }
        protected override bool IsChecked(string key) { return key.StartsWith("x"); }
        protected override void OnClick(tk2dOnClickBinding binding, GameObject go, string key) { Clicked.Add(key); }
    }

    public class BindingTests
    {
        private readonly GameObject _view;

        /// <summary>
        /// xUnit makes a new instance for every test, so this runs before each one; Engine.Reset
        /// clears the shared world first so no object from an earlier test is found.
        /// </summary>
        public BindingTests()
        {
            Engine.Reset();
            new GameObject("EasyBinding").AddComponent<EasyBinding>();
            _view = Engine.CreatePrefab("SomeView");
            _view.AddComponent<tk2dVisibilityBinding>().Path = "SomeView.IsVisible";
            _view.AddComponent<SomeViewHandler>().Path = "SomeView";
            Bound<tk2dTextBinding>("Title", "SomeView.Title").gameObject.AddComponent<tk2dTextMesh>();
            Bound<tk2dOnClickBinding>("Button", "SomeView.Click").gameObject.AddComponent<tk2dUIItem>();
            Bound<tk2dOnClickOnceBinding>("Once", "SomeView.Once").gameObject.AddComponent<tk2dUIItem>();
            var price = Bound<tk2dTextFixedWidthBinding>("Price", "SomeView.Price");
            // Four characters is the width the price may take at its full scale of (2, 2, 1).
            price.fixedWidthText = "0000";
            price.gameObject.AddComponent<tk2dTextMesh>().scale = new Vector3(2, 2, 1);

            // The row is not a child of the view: the list binding copies it once per item, so its
            // paths "Value", "OnClick" and "IsChecked" are relative to that item.
            var row = Engine.CreatePrefab("Row");
            var layout = row.AddComponent<tk2dUILayout>();
            layout.bMin = new Vector3(0, -2, 0);
            layout.bMax = new Vector3(5, 0, 0);
            Engine.CreatePrefab("Value", row.transform).AddComponent<tk2dTextBinding>().gameObject.AddComponent<tk2dTextMesh>();
            // The path is set through Find because the chained call on the line above returns the
            // text mesh, not the binding.
            row.transform.Find("Value").GetComponent<tk2dTextBinding>().Path = "Value";
            var button = Engine.CreatePrefab("Button", row.transform);
            button.AddComponent<tk2dUIItem>();
            button.AddComponent<tk2dOnClickBinding>().Path = "OnClick";
            Engine.CreatePrefab("Check", row.transform).AddComponent<tk2dVisibilityBinding>().Path = "IsChecked";
            var list = Bound<tk2dItemsBinding>("List", "SomeView.List");
            list.PrefabItem = layout;
            list.ScrollableArea = list.gameObject.AddComponent<tk2dUIScrollableArea>();
            Engine.RegisterResource("Core/SomeView", _view);
        }

        /// <summary>
        /// Adds a named child under the view, puts a binding of type T on it and sets its path;
        /// callers then add the component that the binding drives.
        /// </summary>
        private T Bound<T>(string name, string path) where T : tk2dBinding
        {
            var go = Engine.CreatePrefab(name, _view.transform);
            var binding = go.AddComponent<T>();
            binding.Path = path;
            return binding;
        }

        [Fact]
        public void AViewLoadsHiddenAndOpensClosesAndBindsThroughItsPaths()
        {
            var view = SomeViewHandler.Instance;
            Assert.False(view.IsVisible);
            view.Open();
            Assert.True(view.gameObject.activeSelf);

            var clicks = 0;
            EasyBinding.Instance.SetText(() => SomeView.Title, "Level 3");
            EasyBinding.Instance.SetOnClick(() => SomeView.Click, () => clicks++);
            // The click reaches the delegate through the button's tk2dOnClickBinding, so clicks
            // becomes 1.
            view.transform.Find("Button").GetComponent<tk2dUIItem>().SimulateClick();
            Assert.Equal("Level 3", view.transform.Find("Title").GetComponent<tk2dTextMesh>().text);
            Assert.Equal(1, clicks);

            view.Close();
            Assert.False(view.IsVisible);
        }

        [Fact]
        public void AOnceClickRunsOnceAndAHandlerMayArmTheNextOne()
        {
            var view = SomeViewHandler.Instance;
            view.Open();
            var clicks = new List<string>();
            // Three clicks must give exactly "first" then "second". The first handler arms a new
            // one while it runs, so the binding has to let go of the handler it is calling before
            // invoking it, or the new one would be lost too. The third click finds no handler.
            EasyBinding.Instance.SetOnClickOnce(() => SomeView.Once, () =>
            {
                clicks.Add("first");
                EasyBinding.Instance.SetOnClickOnce(() => SomeView.Once, () => clicks.Add("second"));
            });
            var once = view.transform.Find("Once").GetComponent<tk2dUIItem>();
            once.SimulateClick();
            once.SimulateClick();
            once.SimulateClick();
            Assert.Equal(new[] { "first", "second" }, clicks);
        }

        [Fact]
        public void AFixedWidthTextNarrowsALongValueOnlyAndKeepsItsScaleForAShortOne()
        {
            var view = SomeViewHandler.Instance;
            view.Open();
            var price = view.transform.Find("Price").GetComponent<tk2dTextMesh>();
            // "12345678" has 8 characters against the 4 of "0000", so x scale goes from 2 to 2 × 4
            // / 8 = 1.
            EasyBinding.Instance.SetText(() => SomeView.Price, "12345678");
            Assert.Equal(1f, price.scale.x, 3);
            // The same value again must still give 1, not 0.5, so the narrowing is taken from the
            // full scale and not from the already narrowed one.
            EasyBinding.Instance.SetText(() => SomeView.Price, "12345678");
            Assert.Equal(1f, price.scale.x, 3);
            // "12" fits in four characters, so the full (2, 2, 1) comes back on every axis.
            EasyBinding.Instance.SetText(() => SomeView.Price, "12");
            Assert.Equal(new Vector3(2, 2, 1), price.scale);
        }

        [Fact]
        public void AWrappedListAddsRemovesAndFillsItsRows()
        {
            var view = SomeViewHandler.Instance;
            var words = new WordItems();
            words.UpdateItems(new List<string> { "a", "xb" });
            var list = view.transform.Find("List");
            Assert.Equal(2, list.childCount);
            var second = list.GetChild(1);
            Assert.Equal("XB", second.Find("Value").GetComponent<tk2dTextMesh>().text);
            Assert.True(second.Find("Check").gameObject.activeSelf);
            Assert.False(list.GetChild(0).Find("Check").gameObject.activeSelf);
            second.Find("Button").GetComponent<tk2dUIItem>().SimulateClick();
            Assert.Equal(new[] { "xb" }, words.Clicked);

            // "a" goes, "xb" stays and "c" is new; a frame runs before childCount is read so the
            // removed row is no longer counted.
            words.UpdateItems(new List<string> { "xb", "c" });
            Engine.Frame();
            Assert.Equal(2, list.childCount);
            Assert.Equal("C", list.GetChild(1).Find("Value").GetComponent<tk2dTextMesh>().text);
        }
    }
}
