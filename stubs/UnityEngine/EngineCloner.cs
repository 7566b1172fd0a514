// Stand-in for Unity's Instantiate (UnityEngine): copies a hierarchy and the fields Unity would serialize.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Clones objects like Unity's Instantiate: the whole hierarchy, each component's public and
    /// [SerializeField] fields (through the class chain), with references into the cloned hierarchy
    /// pointing at the clones. Arrays, List&lt;T&gt; and [Serializable] classes are copied, not shared.
    /// </summary>
    internal static class EngineCloner
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Past this depth, a nested [Serializable] object is copied as null; Unity's serializer
        /// allows up to 10 levels of nesting.
        /// </summary>
        private const int MaxDepth = 8;
        private static readonly Dictionary<Type, FieldInfo[]> FieldCache = new Dictionary<Type, FieldInfo[]>();

        private sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object x, Object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(Object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, bool hasPose, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNullOrDestroyed(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (!ReferenceEquals(parent, null) && parent._destroyed)
            {
                parent = null;
            }
            GameObject sourceGo = original as GameObject;
            if (sourceGo == null && original is Component)
            {
                sourceGo = ((Component)original).gameObject;
            }
            if (sourceGo == null)
            {
                return CloneAsset(original);
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new ReferenceComparer());
            List<GameObject> clones = new List<GameObject>();
            GameObject root = CloneTree(sourceGo, map, clones);
            root.name = sourceGo.name + "(Clone)";

            Transform src = sourceGo.transform;
            Transform dst = root.transform;
            if (hasPose)
            {
                if (parent != null)
                {
                    dst.AttachTo(parent);
                }
                dst.position = position;
                dst.rotation = rotation;
            }
            else if (parent != null && !worldPositionStays)
            {
                dst.AttachTo(parent);
            }
            else
            {
                // The clone starts where the original is in the world (a root's local values are its world values).
                if (src.parent != null)
                {
                    dst.localPosition = src.position;
                    dst.localRotation = src.rotation;
                    dst.localScale = src.lossyScale;
                }
                if (parent != null)
                {
                    dst.SetParent(parent, true);
                }
            }

            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map, 0);
                }
            }

            foreach (GameObject clone in clones)
            {
                clone._suspended = false;
            }
            EngineObjects.RefreshTree(root);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<GameObject> clones)
        {
            GameObject go = new GameObject(source.name, true);
            clones.Add(go);
            go.SetActiveSilently(source.activeSelf);
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;

            Transform srcTransform = source.transform;
            if (srcTransform.GetType() != typeof(Transform))
            {
                EngineObjects.ReplaceTransform(go, srcTransform.GetType());
            }
            go.transform.CopyLocalFrom(srcTransform);
            map[srcTransform] = go.transform;

            foreach (Component c in source._components)
            {
                if (c._destroyed || c is Transform)
                {
                    continue;
                }
                Component copy = EngineObjects.CreateComponent(go, c.GetType());
                Behaviour behaviour = c as Behaviour;
                if (behaviour != null)
                {
                    ((Behaviour)copy).SetEnabledSilently(behaviour.enabled);
                }
                map[c] = copy;
            }

            foreach (Transform child in srcTransform._children)
            {
                if (child._destroyed)
                {
                    continue;
                }
                GameObject childClone = CloneTree(child.gameObject, map, clones);
                childClone.transform.AttachTo(go.transform);
            }
            return go;
        }

        private static Object CloneAsset(Object original)
        {
            Object copy = (Object)CreateInstance(original.GetType());
            copy.name = original.name + "(Clone)";
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new ReferenceComparer());
            map[original] = copy;
            CopyFields(original, copy, map, 0);
            ScriptableObject so = copy as ScriptableObject;
            if (so != null)
            {
                ScriptableObject.Wake(so);
            }
            return copy;
        }

        private static object CreateInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        // The fields Unity serializes on this type and its bases.
        private static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (FieldCache.TryGetValue(type, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
                    {
                        continue;
                    }
                    if (!IsSerializable(f.FieldType, 0))
                    {
                        continue;
                    }
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            FieldCache[type] = fields;
            return fields;
        }

        private static bool IsSerializable(Type type, int depth)
        {
            if (depth > 2)
            {
                return false;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsPointer || type == typeof(IntPtr))
            {
                return false;
            }
            // Every struct passes this check, whether or not it is marked [Serializable]; Unity
            // copies only structs marked [Serializable] and its own built-in ones, such as
            // Vector3.
            if (type.IsValueType)
            {
                return true;
            }
            // An array or list whose elements are themselves arrays or lists (int[][],
            // List<List<int>>) passes here and is copied; Unity's serializer skips such nested
            // collections and leaves those fields out of the copy.
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType(), depth + 1);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(type.GetGenericArguments()[0], depth + 1);
            }
            // Only the game's own [Serializable] classes; library classes (System.Random, ...) are not serialized.
            return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
                && (type.Namespace == null || !type.Namespace.StartsWith("System", StringComparison.Ordinal))
                && !typeof(IEnumerable).IsAssignableFrom(type);
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                object value = f.GetValue(source);
                f.SetValue(target, CopyValue(value, map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                Object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : unityObject;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type, source.Count);
                foreach (object item in source)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            if (depth >= MaxDepth)
            {
                return null;
            }
            // The copy takes the value's runtime type, so a subclass instance stays a subclass.
            // Unity's serializer, without [SerializeReference], rebuilds the field as its declared
            // type.
            object instance = CreateInstance(type);
            CopyFields(value, instance, map, depth + 1);
            return instance;
        }
    }
}
