/*
 * Shows resource icons flying across the screen. EmitResources opens the view, clones one of three
 * sprite templates for each unit at the start point, and tweens every clone to the target inside a
 * single sequence. When that sequence completes, it closes the view and calls back.
 * propertyExpression points the base handler at the IsVisible field.
 */
using System;
using System.Linq.Expressions;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using UnityEngine;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using DG.Tweening;

namespace View.MonoView
{
    public class ResourceEmitterBindingView
    {

        public static object IsVisible;
		
    }

    #region ViewHandler

    [BindingValue("ResourceEmitterView")]
    public class ResourceEmitterView : MyViewHandler<ResourceEmitterView>
    {
        public tk2dBaseSprite CoinSprite;
        public tk2dBaseSprite HintSprite;
        public tk2dBaseSprite MetaStarSprite;

        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => ResourceEmitterBindingView.IsVisible; }
        }

        public override bool OnBackButton()
        {
            return false;
        }

        public override int ZOrder
        {
            get { return 1; }
        }

        /// <summary>
        /// A copy of the type's sprite ("Coins", "Hints", or else a meta star) for each unit flies
        /// from one point to the other; then the view closes and done runs.
        /// </summary>
        public void EmitResources(Vector3 from, Vector3 to, string type, int amount, bool fromLocal, bool toLocal, Action done)
        {
            Open();
            // Any type other than "Coins" or "Hints", null included, picks the meta star sprite.
            var prefab = type == "Coins" ? CoinSprite : type == "Hints" ? HintSprite : MetaStarSprite;
            var sequence = DOTween.Sequence();
            for (var i = 0; i < amount; i++)
            {
                // Each clone is parented to this view's transform.
                var sprite = Instantiate(prefab, transform);
                sprite.transform.position = from;
                // Starts are staggered 0.1 s apart and each flight lasts 0.5 s. For amount 5, the
                // last clone leaves at 0.4 s and the sequence ends at 0.9 s. Each clone destroys
                // itself on arrival.
                sequence.Insert(i * 0.1f, sprite.transform.DOMove(to, 0.5f).OnComplete(() => Destroy(sprite.gameObject)));
            }
            // Runs after the last flight ends. done is invoked without a null check.
            sequence.OnComplete(() =>
            {
                Close();
                done();
            });
        }
    }

    #endregion
}
