// Stand-in for Unity's Object (UnityEngine): written from the project's callers.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private string _name;
        internal bool _destroyed;

        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName()
        {
            return _name;
        }

        internal virtual void SetObjectName(string value)
        {
            _name = value;
        }

        /// <summary>
        /// A runtime hash code is not sure to be unique, unlike Unity's instance IDs, so two live
        /// objects here can share an ID.
        /// </summary>
        public int GetInstanceID()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        internal static bool IsNullOrDestroyed(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNullOrDestroyed(x);
            bool yNull = IsNullOrDestroyed(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNullOrDestroyed(exists);
        }

        public override bool Equals(object other)
        {
            if (ReferenceEquals(other, null))
            {
                return _destroyed;
            }
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return (_destroyed ? "null" : GetObjectName()) + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)EngineCloner.Instantiate(original, null, true, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)EngineCloner.Instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)EngineCloner.Instantiate(original, parent, worldPositionStays, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)EngineCloner.Instantiate(original, null, false, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)EngineCloner.Instantiate(original, parent, false, true, position, rotation);
        }

        public static Object Instantiate(Object original)
        {
            return EngineCloner.Instantiate(original, null, true, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return EngineCloner.Instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return EngineCloner.Instantiate(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return EngineCloner.Instantiate(original, null, false, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return EngineCloner.Instantiate(original, parent, false, true, position, rotation);
        }

        /// <summary>Destroys the object at the end of the current (or next) frame.</summary>
        public static void Destroy(Object obj)
        {
            EngineObjects.DestroyLater(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            EngineObjects.DestroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            EngineObjects.DestroyNow(obj);
        }

        /// <summary>
        /// allowDestroyingAssets is ignored and anything is destroyed at once, unlike Unity, which
        /// refuses to destroy assets unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            EngineObjects.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            EngineObjects.MarkDontDestroyOnLoad(target);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)EngineObjects.FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return EngineObjects.FindObjectOfType(type);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> found = EngineObjects.FindObjectsOfType(typeof(T));
            T[] result = new T[found.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (T)found[i];
            }
            return result;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return EngineObjects.FindObjectsOfType(type).ToArray();
        }
    }
}
