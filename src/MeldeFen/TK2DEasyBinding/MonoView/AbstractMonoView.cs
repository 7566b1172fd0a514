/*
 * Per-type view singleton whose Instance looks first for a T in the scene, then for a
 * CachedInstances entry, then loads the prefab "Core/<name>" from Resources. A prefab instance is
 * renamed, registered as an EasyBinding root when its Path is set, and given OnCreated. Awake
 * keeps the first instance, destroys later duplicates and calls Setup on the kept one.
 */
using System;
using Assets.TK2DEasyBinding.Core;
using UnityEngine;

namespace MeldeFen.TK2DEasyBinding.MonoView
{
    public  abstract class AbstractMonoView<T> : MonoAchetype where T : MonoAchetype
    {
	    protected AbstractMonoView() { }

		protected virtual void OnCreated() {}

		protected virtual void Setup() {}

		public static T Instance
        {
            get
            {
                if (_instance == null)
                {

                    // Every "Handler" substring is removed, so a type MenuHandler uses the cache
                    // key and prefab name "Menu" and the object name "[Menu]*mono".
                    var className = typeof(T).Name.Replace("Handler", string.Empty);

					MonoAchetype instance;
	                // The cache is read before the scene search but is used only when
	                // FindObjectOfType finds nothing.
	                CachedInstances.TryGetValue(className, out instance);
					
						_instance = FindObjectOfType(typeof(T)) as T;

	                if (_instance == null)
	                {
						_instance = instance as T;
					}

					if (_instance == null)
                    {
                        var objectName = "[" + className + "]*mono";

                        UnityEngine.Object original = Resources.Load("Core/" + className);

                        if (original == null)
                        {
                            Debug.LogError("No such view in Resources directory: " + className);
                            // After a failure _instance stays null, so the next read of Instance
                            // searches and loads again.
                            return default(T);
                        }

						// Instantiating an active prefab runs Awake, which sets _instance and
						// calls Setup before OnCreated.
						var go = Instantiate(original) as GameObject;
						go.name = objectName;

						_instance = go.GetComponent<T>();

                        if (_instance == null)
                        {
                            Debug.LogError("No ViewHandler component attached to the view: " + className);
                            return default(T);
                        }

                        if (!string.IsNullOrEmpty(_instance.Path))
                        {
							EasySingleton<EasyBinding>.Instance.AddRoot(go);
                        }

                        var monoInstance = _instance as AbstractMonoView<T>;
						// OnCreated runs only for prefab-loaded views, not for instances found in
						// the scene or taken from the cache.
						monoInstance.OnCreated();
                    }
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
            else if(_instance as AbstractMonoView<T> != this)
            {
                // The duplicate's whole game object is destroyed and Setup is skipped for it.
                Destroy(gameObject);
                return;
            }
            
            Setup();
        }
    }
}
