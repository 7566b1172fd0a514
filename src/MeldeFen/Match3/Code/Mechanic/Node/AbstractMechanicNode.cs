/*
 * Lazily finds or creates the one scene object for mechanic node type T and caches it in a static
 * field. The search order is an existing object in the scene, then a prefab named after T in the
 * control's nodes folder, then under Mechanics/, then at the Resources root. A created object is
 * parented under M3/MECHANICS and named "[T]*mono". OnMechanicLoaded runs each time the cache is
 * filled, whether the object was found in the scene or instantiated.
 */
using UnityEngine;

using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Mechanic.Borders;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public abstract class AbstractMechanicNode<T> : AbstractMechanicBehaviour where T : AbstractMechanicBehaviour
    {
        /// <summary>
        /// Static per closed generic type, so each node type has its own cache; Unity's null
        /// comparison also treats a destroyed object as null, which makes the next access resolve
        /// it again.
        /// </summary>
        private static T _instance;

        protected virtual void OnMechanicLoaded()
        {
        }

        public static T Instance
            {
                get
                {
                    if (_instance == null)
                    {
                        var fullName = typeof(T).Name;
                        _instance = FindObjectOfType(typeof(T)) as T;
                        if (_instance == null)
                        {
                            const string viewHandlerTag = "*mono";
                            var viewName = "[" + fullName + "]" + viewHandlerTag;
                            Object viewPrefab = null;
                            var loadedFrom = string.Empty;
                            if (M3Core.Instance.Control != null)
                            {
                                viewPrefab = Resources.Load(M3Core.Instance.Control.NodesFolder + "/" + fullName);
                                loadedFrom = M3Core.Instance.Control.NodesFolder;
                            }
                            if (viewPrefab == null)
                            {
                                viewPrefab = Resources.Load("Mechanics/" + fullName);
                                if (viewPrefab == null)
                                {
                                    viewPrefab = Resources.Load(fullName);
                                }
                                loadedFrom = "default";
                            }
                            if (viewPrefab == null)
                            {
                                Debug.LogError("No such view in Resources directory: " + fullName);
                                // On failure the cache stays empty and null is returned, so every
                                // later access repeats the search.
                                return null;
                            }
                            var viewInstance = (GameObject)Instantiate(viewPrefab);
                            viewInstance.transform.parent = GameObject.Find("M3/MECHANICS").transform;
                            viewInstance.name = viewName;
                            _instance = viewInstance.GetComponent<T>();
                            if (_instance == null)
                            {
                                Debug.LogError("No ViewHandler component attached to the view: " + fullName);
                                return null;
                            }
                        }
                        // T is only constrained to AbstractMechanicBehaviour, so the cast is
                        // needed to reach the hook; types outside this node class skip it.
                        var abHandler = _instance as AbstractMechanicNode<T>;
                        if(abHandler!=null) abHandler.OnMechanicLoaded();

                    }
                    return _instance;
                }
            }
    }
}
