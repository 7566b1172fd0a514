/*
 * Provides the shared base for view handlers and a set of tween bundles that animate a view's
 * transform. Handlers record each click binding made through SetOnClick so UnbindAll can clear
 * them before a closing animation, and they read the persisted save through the StateHolder
 * singleton on every access. ShowOpenAnimation gives every AnimationBundle the same duration and
 * joins their tweens into one DOTween sequence, so they run in parallel. When that sequence is
 * killed, it calls each bundle's OnKill. A bundle tweens from the transform's current state, or,
 * with IsBackward set, first jumps to the end state and tweens back to the start.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Assets.Scripts.Domain;
using Assets.Scripts.View.Attribute;
using Assets.Scripts.View.Handler;
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using Gamelogic.Extensions;
using I2.Loc;
using UnityEngine;

namespace Assets.Scripts.View
{
    public abstract class MyViewHandler<T> : AbstractViewHandler<T> where T : MonoAchetype

	{
        /// <summary>
        /// Expressions passed through SetOnClick, kept so UnbindAll can set each one's action to
        /// null. Entries are never removed, so a repeated call with the same expression adds it
        /// again.
        /// </summary>
        private readonly List<Expression<Func<object>>> _onClickBindings = new List<Expression<Func<object>>>();

        /// <summary>
        /// Looks up the StateHolder singleton's Save on every access instead of caching it, so it
        /// follows whichever save the holder currently has.
        /// </summary>
        protected static JsonSave save
        {
            get { return AbstractLazySingleton<State.StateHolder>.Instance.Save; }
                
        }
        
        protected void print(object obj)
        {
            Debug.Log(obj);
        }

        public virtual void Open()
        {
            OpenSelf();
        }

        /// <summary>
        /// Kills the DOTween tweens whose target is a tk2d sprite or text mesh on an active object
        /// under win, including win itself, because GetComponentsInChildren includes the root.
        /// </summary>
        public static void DoKill(Transform win)
        {
            var sprites = win.GetComponentsInChildren<tk2dBaseSprite>();
            foreach (var sprite in sprites)
            {
                sprite.DOKill();
            }
            var texts = win.GetComponentsInChildren<tk2dTextMesh>();
            foreach (var text in texts)
            {
                text.DOKill();
            }
        }

        /// <summary>
        /// Use this instead of binding.SetOnClick when the click must be cleared later by UnbindAll
        /// or CloseWithAnimation.
        /// </summary>
        protected void SetOnClick(Expression<Func<object>> exp, Action action)
        {
            binding.SetOnClick(exp, action);

            _onClickBindings.Add(exp);
        }

        /// <summary>
        /// Pays the price from the save's coins, grants what it buys and closes; with too few
        /// coins a message says so and nothing changes.
        /// </summary>
        protected void BuyForCoins(int price, Action grant)
        {
            // The comparison is strict, so coins equal to the price are enough: 100 coins buy a
            // 100-coin item and leave 0.
            if (save.coins < price)
            {
                Views.Get<MessageViewHandler>().Open(ScriptLocalization.Get("not_enough_coins"), () => { });
                return;
            }
            // Deducts before granting and saves after both, so the stored save holds the new
            // balance and the grant together. Close comes last.
            save.coins -= price;
            grant();
            State.StateHolder.Instance.SaveGame();
            Close();
        }

        protected void UnbindAll()
        {
            // Sets each recorded click back to null without clearing the list, so a later call
            // repeats the same unbinding.
            foreach (var e in _onClickBindings)
            {
                binding.SetOnClick(e, null);
            }
        }

        /// <summary>
        /// Unbinds at once so a second tap during the 0.45 s fade and scale cannot fire again,
        /// then hides the view once they end.
        /// </summary>
        protected Sequence CloseWithAnimation()
        {
            UnbindAll();
            var list = new List<AnimationBundle>
            {
                new FadeInAnimationBundle {Transform = transform},
                new ScaleAnimationBundle {Transform = transform, Scale = 0.8f}
            };
            // base.Close is the AbstractViewHandler version, so a subclass override of Close is
            // not re-entered when the animation ends.
            return Constants.ShowCloseAnimation(list, () =>
            {
                base.Close();
            }, 0.45f);
        }

        /// <summary>
        /// Join places every tween at the sequence start, so all bundles play together, and
        /// duration overwrites each bundle's own Duration.
        /// </summary>
        protected Sequence ShowOpenAnimation(List<AnimationBundle> animationBundles, Action openCallback, float duration)
        {
            var sequence = DOTween.Sequence();

            foreach (var animationBundle in animationBundles)
            {
                animationBundle.Duration = duration;
                sequence.Join(animationBundle.Tween());
            }

            // The callback runs synchronously while the sequence is being built, not when the
            // animation ends.
            if (openCallback != null)
            {
                openCallback();
            }

            // Under DOTween's default auto-kill this also fires on completion, so forward bundles
            // snap back to their recorded state once finished, and also on an early kill.
            sequence.OnKill(() =>
            {
                foreach (var animationBundle in animationBundles)
                {
                    animationBundle.OnKill();
                }
            });

            return sequence;
        }

        protected MyViewHandler()
        {
        }
    }

    /// <summary>
    /// A single animation step: Tween builds the DOTween tween for Transform, and OnKill restores
    /// what that tween changed.
    /// </summary>
    public abstract class AnimationBundle
    {
        public Transform Transform;
        public float Duration;
        /// <summary>
        /// When true, the bundle moves Transform to the forward end state at once and then animates
        /// back to where it was.
        /// </summary>
        public bool IsBackward;

        public abstract Tween Tween();

        public abstract void OnKill();
    }

    public class YOffsetAnimationBundle : AnimationBundle
    {
        public float Y;
        private float _initY;

        /// <summary>
        /// Example with y = 100 and Y = 50: forward tweens 100 to 150, while backward jumps to 150
        /// and tweens to 100. _initY is 100 in both cases.
        /// </summary>
        public override Tween Tween()
        {
            _initY = Transform.localPosition.y;

            var to = IsBackward ? _initY : Transform.localPosition.y + Y;

            if (IsBackward)
            {
                Transform.SetLocalY(Transform.localPosition.y + Y);
            }

            return Transform.DOLocalMoveY(to, Duration);
        }

        /// <summary>
        /// Restores the y read at the start of Tween in both directions, so Tween must have run
        /// first.
        /// </summary>
        public override void OnKill()
        {
            Transform.SetLocalY(_initY);
        }
    }

    /// <summary>
    /// Forward, it fades the whole subtree to alpha 0. Backward, it sets every sprite and label to
    /// 0 and fades them back up.
    /// </summary>
    public class FadeInAnimationBundle : AnimationBundle
    {
        /// <summary>
        /// When true, sprites return to the alpha each had when Tween ran instead of 1. Text meshes
        /// always return to 1.
        /// </summary>
        public bool KeepSpriteValues;
        private Dictionary<tk2dBaseSprite, float> _values;

        public override Tween Tween()
        {
            if (KeepSpriteValues)
            {
                // Rebuilt on every Tween call. MakeVisible and DOVisible look sprites up here, so
                // they expect the same child sprites that existed at this point.
                _values = new Dictionary<tk2dBaseSprite, float>();
                var spriteArray = Transform.GetComponentsInChildren<tk2dBaseSprite>();
                foreach (var sprite in spriteArray)
                {
                    _values.Add(sprite, sprite.color.a);
                }
            }

            if (IsBackward)
            {
                MakeHidden();
                return DOVisible();
            }

            return DOHide();
        }

        private Tween DOHide()
        {
            return Constants.DOFadeTransform(Transform, 0, Duration);
        }

        /// <summary>
        /// Only the forward fade is undone, because a backward fade already ends visible.
        /// </summary>
        public override void OnKill()
        {
            if (IsBackward)
            {
                return;
            }

            MakeVisible();
        }

        private void MakeVisible()
        {
            var spriteArray = Transform.GetComponentsInChildren<tk2dBaseSprite>();
            foreach (var sprite in spriteArray)
            {
                var alpha = !KeepSpriteValues ? 1 : _values[sprite];

                Constants.SetAlpha(sprite, alpha);
            }

            var labelArray = Transform.GetComponentsInChildren<tk2dTextMesh>();
            foreach (var label in labelArray)
            {
                Constants.SetAlpha(label, 1);
            }
        }

        private void MakeHidden()
        {
            var spriteArray = Transform.GetComponentsInChildren<tk2dBaseSprite>();
            foreach (var sprite in spriteArray)
            {
                Constants.SetAlpha(sprite, 0);
            }
            var labelArray = Transform.GetComponentsInChildren<tk2dTextMesh>();
            foreach (var label in labelArray)
            {
                Constants.SetAlpha(label, 0);
            }
        }

        private Sequence DOVisible()
        {
            var sequence = DOTween.Sequence();

            var spriteArray = Transform.GetComponentsInChildren<tk2dBaseSprite>();
            foreach (var sprite in spriteArray)
            {
                var alpha = !KeepSpriteValues ? 1 : _values[sprite];

                sequence.Join(Constants.Fade(sprite, alpha, Duration));
            }

            var labelArray = Transform.GetComponentsInChildren<tk2dTextMesh>();
            foreach (var label in labelArray)
            {
                sequence.Join(Constants.Fade(label, 1, Duration));
            }

            return sequence;
        }
    }

    /// <summary>
    /// Forward, it shrinks x and y to Scale while z stays 1. Backward with Scale 0.8, it sets 0.8
    /// at once and grows to 1.
    /// </summary>
    public class ScaleAnimationBundle : AnimationBundle
    {
        public float Scale;

        public override Tween Tween()
        {
            var val = new Vector3(Scale, Scale, 1);

            if (IsBackward)
            {
                Transform.localScale = val;

                val = Vector3.one;
            }

            return Transform.DOScale(val, Duration);
        }

        /// <summary>
        /// A forward kill resets every axis to 1, whatever the scale was before the tween.
        /// </summary>
        public override void OnKill()
        {
            if (IsBackward)
            {
                return;
            }

            Transform.SetScaleXYZ(1, 1, 1);
        }
    }
}
