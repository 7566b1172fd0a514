/*
 * Base for view handlers that are per-type singletons through AbstractMonoView, opening and
 * closing themselves through the shared EasyBinding instance using the expression each subclass
 * supplies. A view created from a prefab starts inactive, and IsVisible reports the game object's
 * own active flag.
 */
using System;
using System.Linq.Expressions;
using Assets.TK2DEasyBinding.Core;
using MeldeFen.TK2DEasyBinding.MonoView;
using UnityEngine;

namespace Assets.Scripts.View.Handler {
    public abstract class AbstractViewHandler<T> : AbstractMonoView<T> where T : MonoAchetype {
        protected AbstractViewHandler() { }

        protected static IBinding binding {
            get { return EasySingleton<EasyBinding>.Instance; }
        }

        public virtual void Close() {
            binding.Close(propertyExpression);
        }

        /// <summary>
        /// Open only forwards to OpenSelf, so a subclass can override Open to add steps before or
        /// after the binding call.
        /// </summary>
        public virtual void Open() {
            OpenSelf();
        }

        protected virtual void OpenSelf() {
            binding.Open(propertyExpression);
        }

        public bool IsVisible {
            // Unity's implicit bool conversion makes this false once the game object has been
            // destroyed, so no exception is thrown.
            get { return gameObject && gameObject.activeSelf; }
        }

        public virtual int ZOrder {
            get { return 0; }
        }

        protected abstract Expression<Func<object>> propertyExpression { get; }

        protected override void OnCreated() {
            base.OnCreated();
            gameObject.SetActive(false);
        }
    }
}
