/*
 * Base for persistent singleton components that each own one child view object. Instance returns
 * the registered or found component of type T, and creates a new GameObject when none exists.
 * Awake keeps the first instance and destroys the GameObject of any duplicate. Setup then finds
 * the child named ViewName, or instantiates the Resources prefab Core/ViewName, and marks the
 * holder to survive scene loads.
 */
using UnityEngine;
using PathologicalGames;
using Assets.TK2DEasyBinding.Core;

namespace Fx
{
    public abstract class AbstractHolder<T> : MonoBehaviour where T: Component
    {
        protected Transform _childTransform;
        private static T _instance;

        public static T Instance {
            get {
                if (_instance == null) {
                    _instance = FindObjectOfType(typeof(T)) as T;
                    if (_instance == null) {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return _instance;
            }
        }

        protected abstract void OnSetupDone();

        protected abstract string ViewName { get; }

        private void Awake() {
            if (_instance == null) {
                _instance = this as T;
            }
            else if (_instance != this) {
                Destroy(gameObject);
                return;
            }
            Setup();
        }

        private void Setup() {
            if (_childTransform == null) {
                _childTransform = transform.Find(ViewName);
            }
            // OnSetupDone runs only when the child is instantiated here, not when an existing
            // child is found under the holder.
            if (_childTransform == null) {
                GameObject generated = Instantiate(Resources.Load("Core/" + ViewName)) as GameObject;
                generated.name = ViewName;
                _childTransform = generated.transform;
                generated.transform.parent = transform;
                OnSetupDone();
            }
            DontDestroyOnLoad(gameObject);
        }
    }
}
