/*
 * Per-type singleton base that, when Instance is read before any instance exists, creates an empty
 * GameObject named "[TypeName]*lazy", adds T to it and calls OnCreated. Awake keeps the first
 * instance it sees and calls Setup on it. Because Unity runs Awake during AddComponent, Setup runs
 * before OnCreated for lazily created objects.
 */
using Assets.TK2DEasyBinding.Core;
using UnityEngine;

namespace MeldeFen.TK2DEasyBinding.MonoView
{
	public abstract class AbstractLazySingleton<T> : MonoAchetype where T : MonoAchetype{

		protected AbstractLazySingleton() {}

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
						var go = new GameObject();
						var className = typeof(T).Name;
						var lazyName = "[" + className + "]*lazy";
						go.name = lazyName;
						// AddComponent triggers Awake at once, which already assigns _instance to
						// the new component.
						_instance = go.AddComponent<T>();
						(_instance as AbstractLazySingleton<T>).OnCreated();
                }
				return _instance;
				
            }
        }

        private static T _instance;

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this as T;
            }
            else if (_instance as AbstractMonoView<T> != this)
            {
                Destroy(gameObject);
                return;
            }
            
            Setup();
        }
        /// <summary>
        /// Setup runs from Awake only on the instance that is kept.
        /// </summary>
        protected virtual void Setup() { }
        protected virtual void OnCreated() { }
    }
}
