// Stand-in for Unity's GameObject (UnityEngine): written from the project's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        private bool _activeSelf = true;
        // A prefab asset made by Engine.CreatePrefab: never live, never found.
        internal bool _isAsset;
        // Set while Instantiate builds and fills a clone.
        internal bool _suspended;
        // Set while the object runs its OnDisable/OnDestroy before it dies.
        internal bool _beingDestroyed;
        internal bool _dontDestroyOnLoad;
        private string _tag = "Untagged";

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
            : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components)
            : this(name, false)
        {
            if (components != null)
            {
                foreach (Type type in components)
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, bool suspended)
        {
            this.name = name;
            _suspended = suspended;
            _transform = (Transform)EngineObjects.CreateComponent(this, typeof(Transform));
            EngineObjects.Register(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        /// <summary>True when this object and all its parents are active (never for a prefab asset).</summary>
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t._parent)
                {
                    GameObject go = t.gameObject;
                    if (!go._activeSelf || go._isAsset)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // Active in the hierarchy, in the scene and not being built or destroyed: components get messages.
        internal bool IsLive
        {
            get
            {
                if (_destroyed)
                {
                    return false;
                }
                for (Transform t = _transform; t != null; t = t._parent)
                {
                    GameObject go = t.gameObject;
                    if (!go._activeSelf || go._isAsset || go._suspended || go._beingDestroyed)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // Active in its own tree, ignoring the asset flag (component searches in prefabs).
        internal bool ActiveInTree
        {
            get
            {
                for (Transform t = _transform; t != null; t = t._parent)
                {
                    if (!t.gameObject._activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        internal bool IsAsset
        {
            get
            {
                for (Transform t = _transform; t != null; t = t._parent)
                {
                    if (t.gameObject._isAsset)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public string tag
        {
            get { return _tag; }
            // Any string is stored here and null becomes "Untagged"; Unity throws a UnityException
            // when the tag is not defined in the Tag Manager.
            set { _tag = value ?? "Untagged"; }
        }

        /// <summary>
        /// Any int is kept in this stub; Unity rejects a layer outside 0 to 31 with a logged error.
        /// </summary>
        public int layer { get; set; }

        public bool CompareTag(string tag)
        {
            return _tag == tag;
        }

        public void SetActive(bool value)
        {
            // A destroyed object is ignored silently here, while Unity throws a
            // MissingReferenceException when SetActive is called on a destroyed GameObject.
            if (_destroyed || _activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            EngineObjects.RefreshTree(this);
        }

        internal void SetActiveSilently(bool value)
        {
            _activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return EngineObjects.AddComponent(this, componentType);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < _components.Count; i++)
            {
                Component c = _components[i];
                if (!c._destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            CollectOwn(typeof(T), result);
            return result.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> result = new List<Component>();
            CollectOwn(type, result);
            return result.ToArray();
        }

        private void CollectOwn<T>(Type type, List<T> result)
        {
            for (int i = 0; i < _components.Count; i++)
            {
                Component c = _components[i];
                if (!c._destroyed && type.IsInstanceOfType(c))
                {
                    result.Add((T)(object)c);
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !ActiveInTree)
            {
                return null;
            }
            return FindInChildren(type, includeInactive);
        }

        private Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !_activeSelf)
            {
                return null;
            }
            Component own = GetComponent(type);
            if (own != null)
            {
                return own;
            }
            List<Transform> children = _transform._children;
            for (int i = 0; i < children.Count; i++)
            {
                Component found = children[i].gameObject.FindInChildren(type, includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            if (includeInactive || ActiveInTree)
            {
                CollectInChildren(typeof(T), includeInactive, result);
            }
            return result.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> result = new List<Component>();
            if (includeInactive || ActiveInTree)
            {
                CollectInChildren(type, includeInactive, result);
            }
            return result.ToArray();
        }

        private void CollectInChildren<T>(Type type, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !_activeSelf)
            {
                return;
            }
            CollectOwn(type, result);
            List<Transform> children = _transform._children;
            for (int i = 0; i < children.Count; i++)
            {
                children[i].gameObject.CollectInChildren(type, includeInactive, result);
            }
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            // The walk skips no inactive object in this stub, so an inactive parent's component
            // can be returned; Unity's GetComponentInParent without includeInactive returns only
            // components on active GameObjects.
            for (Transform t = _transform; t != null; t = t._parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            EngineMessages.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            EngineMessages.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            EngineMessages.SendMessage(this, methodName, null, false, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            EngineMessages.SendMessage(this, methodName, value, true, options);
        }

        /// <summary>
        /// Finds an active object by name, or by a path "a/b" (matched against the end of the
        /// object's path; a leading '/' anchors it at a root).
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineObjects.FindGameObject(name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return EngineObjects.FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineObjects.FindGameObjectWithTag(tag);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
