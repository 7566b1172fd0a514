// Stand-in for the Unity object registry and lifecycle (UnityEngine): Awake/OnEnable/Start/Update/OnDisable/OnDestroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The live objects and the component lifecycle. Internal: Engine, Object and GameObject use it.
    /// </summary>
    internal static class EngineObjects
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> PendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<float, Object>> TimedDestroy = new List<KeyValuePair<float, Object>>();
        internal static GameObject ConstructingOwner;

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
        }

        // Creates a component on go without any message.
        internal static Component CreateComponent(GameObject go, Type type)
        {
            GameObject previous = ConstructingOwner;
            ConstructingOwner = go;
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                ConstructingOwner = previous;
            }
            c._gameObject = go;
            go._components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Behaviours.Add(mb);
            }
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("componentType");
            }
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (go._destroyed)
            {
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(go._transform))
                {
                    return go._transform;
                }
                ReplaceTransform(go, type);
                return go._transform;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && go.GetComponent(required) == null)
                    {
                        AddComponent(go, required);
                    }
                }
            }
            Component c = CreateComponent(go, type);
            RefreshComponent(c);
            return c;
        }

        internal static void ReplaceTransform(GameObject go, Type type)
        {
            Transform old = go._transform;
            Transform fresh = (Transform)CreateComponent(go, type);
            go._components.Remove(fresh);
            fresh.CopyLocalFrom(old);
            int index = old._parent == null ? -1 : old._parent._children.IndexOf(old);
            if (old._parent != null)
            {
                old._parent._children[index] = fresh;
                fresh._parent = old._parent;
            }
            foreach (Transform child in old._children)
            {
                child._parent = fresh;
                fresh._children.Add(child);
            }
            old._children.Clear();
            old._parent = null;
            old._destroyed = true;
            go._components[go._components.IndexOf(old)] = fresh;
            go._transform = fresh;
        }

        // ---- lifecycle ----

        /// <summary>Brings one component's Awake/OnEnable/OnDisable state in line with its object.</summary>
        internal static void RefreshComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b._destroyed || b._gameObject == null)
            {
                return;
            }
            GameObject go = b._gameObject;
            if (!go.IsLive || b._beingDestroyed)
            {
                // Like Unity, deactivating the object (not disabling the behaviour) ends its coroutines.
                if (b._coroutines != null && b._coroutines.Count > 0)
                {
                    EngineCoroutines.StopAll(b);
                }
                if (b._enabledState)
                {
                    b._enabledState = false;
                    EngineMessages.Call(b, "OnDisable");
                }
                return;
            }
            if (!b._awoken)
            {
                b._awoken = true;
                EngineMessages.Call(b, "Awake");
                if (b._destroyed || b._beingDestroyed || !go.IsLive)
                {
                    return;
                }
            }
            bool shouldBeEnabled = b.EnabledFlag;
            if (shouldBeEnabled && !b._enabledState)
            {
                b._enabledState = true;
                EngineMessages.Call(b, "OnEnable");
            }
            else if (!shouldBeEnabled && b._enabledState)
            {
                b._enabledState = false;
                EngineMessages.Call(b, "OnDisable");
            }
        }

        /// <summary>Refreshes every component of go and of its descendants.</summary>
        internal static void RefreshTree(GameObject go)
        {
            if (go == null || go._destroyed)
            {
                return;
            }
            if (go._components.Count > 1)
            {
                Component[] components = go._components.ToArray();
                for (int i = 0; i < components.Length; i++)
                {
                    RefreshComponent(components[i]);
                }
            }
            List<Transform> childList = go._transform._children;
            if (childList.Count > 0)
            {
                Transform[] children = childList.ToArray();
                for (int i = 0; i < children.Length; i++)
                {
                    RefreshTree(children[i].gameObject);
                }
            }
        }

        /// <summary>Start for every live behaviour not yet started, then Update for all live ones.</summary>
        internal static void RunStartAndUpdate()
        {
            for (int i = 0; i < Behaviours.Count; i++)
            {
                MonoBehaviour b = Behaviours[i];
                if (!b._started && b._enabledState && !b._destroyed)
                {
                    b._started = true;
                    EngineMessages.Call(b, "Start");
                }
            }
            int count = Behaviours.Count;
            for (int i = 0; i < count && i < Behaviours.Count; i++)
            {
                MonoBehaviour b = Behaviours[i];
                if (b._started && b._enabledState && !b._destroyed && EngineMessages.Has(b.GetType(), "Update"))
                {
                    EngineMessages.Call(b, "Update");
                }
            }
        }

        // ---- destroy ----

        internal static void DestroyLater(Object obj, float delay)
        {
            if (Object.IsNullOrDestroyed(obj))
            {
                return;
            }
            if (delay > 0f)
            {
                TimedDestroy.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
            }
            else if (!PendingDestroy.Contains(obj))
            {
                PendingDestroy.Add(obj);
            }
        }

        /// <summary>Runs the destroys asked for this frame (and the timed ones that are due).</summary>
        internal static void FlushDestroys()
        {
            for (int i = TimedDestroy.Count - 1; i >= 0; i--)
            {
                if (TimedDestroy[i].Key <= Time.time + 1e-5f)
                {
                    PendingDestroy.Add(TimedDestroy[i].Value);
                    TimedDestroy.RemoveAt(i);
                }
            }
            while (PendingDestroy.Count > 0)
            {
                Object[] batch = PendingDestroy.ToArray();
                PendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
            Behaviours.RemoveAll(b => b._destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNullOrDestroyed(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            obj._destroyed = true;
        }

        private static void DestroyGameObject(GameObject root)
        {
            if (root._beingDestroyed)
            {
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Collect(root, tree);
            foreach (GameObject go in tree)
            {
                go._beingDestroyed = true;
            }
            // OnDisable for everything that was enabled, then OnDestroy for everything that woke.
            foreach (GameObject go in tree)
            {
                foreach (Component c in go._components.ToArray())
                {
                    RefreshComponent(c);
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go._components.ToArray())
                {
                    if (c._awoken && !c._destroyed)
                    {
                        c._awoken = false;
                        EngineMessages.Call(c, "OnDestroy");
                    }
                }
            }
            root._transform.AttachTo(null);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go._components)
                {
                    c._destroyed = true;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        EngineCoroutines.StopAll(mb);
                    }
                }
                go._destroyed = true;
            }
            // Anything parented under the tree during its OnDisable/OnDestroy dies with it.
            foreach (GameObject go in tree)
            {
                foreach (Transform child in go._transform._children.ToArray())
                {
                    if (!child.gameObject._destroyed)
                    {
                        DestroyGameObject(child.gameObject);
                    }
                }
            }
            RemoveObjects(tree);
        }

        private static void RemoveObjects(List<GameObject> tree)
        {
            if (tree.Count == 1)
            {
                Objects.Remove(tree[0]);
            }
            else
            {
                Objects.RemoveAll(o => o._destroyed);
            }
        }

        private static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go._transform._children)
            {
                Collect(child.gameObject, into);
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted; destroy the game object instead.");
                return;
            }
            if (c._beingDestroyed)
            {
                return;
            }
            c._beingDestroyed = true;
            RefreshComponent(c);
            if (c._awoken)
            {
                c._awoken = false;
                EngineMessages.Call(c, "OnDestroy");
            }
            c._destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                EngineCoroutines.StopAll(mb);
            }
            if (c._gameObject != null)
            {
                c._gameObject._components.Remove(c);
            }
        }

        internal static void MarkDontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null && !go._destroyed)
            {
                // Unity's DontDestroyOnLoad on an object that is not a root only logs a warning
                // and keeps nothing, whereas this stub marks the root of that object's hierarchy
                // as kept.
                go._transform.root.gameObject._dontDestroyOnLoad = true;
            }
        }

        /// <summary>Destroys, at once, every scene object that is not kept across loads.</summary>
        internal static void DestroySceneObjects(bool includeKept)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go._destroyed || go._transform._parent != null)
                {
                    continue;
                }
                if (go._isAsset)
                {
                    continue;
                }
                if (go._dontDestroyOnLoad && !includeKept)
                {
                    continue;
                }
                DestroyGameObject(go);
            }
        }

        internal static void Clear()
        {
            DestroySceneObjects(true);
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go._destroyed && !go.IsAsset)
                {
                    DestroyGameObject(go);
                }
            }
            Objects.Clear();
            Behaviours.Clear();
            PendingDestroy.Clear();
            TimedDestroy.Clear();
            ConstructingOwner = null;
        }

        // ---- search ----

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Objects)
            {
                if (!go.IsLive)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    return go;
                }
                foreach (Component c in go._components)
                {
                    if (!c._destroyed && type.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        internal static List<Object> FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in Objects)
            {
                if (!go.IsLive)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    result.Add(go);
                }
                foreach (Component c in go._components)
                {
                    if (!c._destroyed && type.IsInstanceOfType(c))
                    {
                        result.Add(c);
                    }
                }
            }
            return result;
        }

        internal static GameObject FindGameObject(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            bool anchored = path.StartsWith("/", StringComparison.Ordinal);
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in Objects)
            {
                if (!go.IsLive || go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go._transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t._parent;
                    if (t == null || t.name != parts[i])
                    {
                        match = false;
                        break;
                    }
                }
                if (match && (!anchored || t._parent == null))
                {
                    return go;
                }
            }
            return null;
        }

        internal static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Objects)
            {
                // Tags are not checked against any defined list here, so an undefined tag simply
                // finds nothing and gives null, whereas Unity throws for a tag that is not
                // defined.
                if (go.IsLive && go.tag == tag)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
