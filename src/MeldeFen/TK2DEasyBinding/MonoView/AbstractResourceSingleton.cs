/*
 * Per-type singleton that only instantiates the prefab "Core/<TypeName>" from Resources the first
 * time Instance is read, naming the copy "[TypeName]*mono". It does no scene search, cache lookup,
 * binding-root registration or OnCreated call. On a load or component failure it logs an error and
 * returns null, leaving _instance unset so a later read tries again.
 */
using System;
using Assets.TK2DEasyBinding.Core;
using UnityEngine;

namespace MeldeFen.TK2DEasyBinding.MonoView
{
    public  abstract class AbstractResourceSingleton<T> : MonoAchetype where T : MonoAchetype
    {
	    protected AbstractResourceSingleton() { }

		public static T Instance
        {
            get
            {
                if (_instance == null)
                {

                    // The full type name is used, with no "Handler" removal, for both the prefab
                    // path and the object name.
                    var className = typeof(T).Name;

                    if (_instance == null)
                    {
                        var objectName = "[" + className + "]*mono";

                        UnityEngine.Object original = Resources.Load("Core/" + className);

                        if (original == null)
                        {
                            Debug.LogError("No such view in Resources directory: " + className);
                            return default(T);
                        }

						var go = Instantiate(original) as GameObject;
						go.name = objectName;

						_instance = go.GetComponent<T>();

                        if (_instance == null)
                        {
                            Debug.LogError("No ViewHandler component attached to the view: " + className);
                            return default(T);
                        }

                    }
                }
                return _instance;
            }
        }

        private static T _instance;
    }
}
