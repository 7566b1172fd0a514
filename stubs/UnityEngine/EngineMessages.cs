// Stand-in for Unity's message dispatch (UnityEngine): Awake, Update, SendMessage... found by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Finds and calls message methods (Awake, Update, ...) by reflection, cached per type.</summary>
    internal static class EngineMessages
    {
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> Cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The parameterless method of that name declared anywhere in the class chain, or null.
        internal static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> methods;
            if (!Cache.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                Cache[type] = methods;
            }
            MethodInfo found;
            if (methods.TryGetValue(name, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    found = m;
                    break;
                }
            }
            methods[name] = found;
            return found;
        }

        internal static bool Has(Type type, string name)
        {
            return Find(type, name) != null;
        }

        internal static void Call(Component target, string name)
        {
            if (!(target is MonoBehaviour))
            {
                return;
            }
            MethodInfo m = Find(target.GetType(), name);
            if (m != null)
            {
                Invoke(m, target, null);
            }
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
                MonoBehaviour owner = target as MonoBehaviour;
                // Unity runs only Start as a coroutine and reports an Awake or OnEnable that
                // returns an IEnumerator as an error, whereas this stub starts a coroutine from
                // the enumerator returned by any of the three.
                if (routine != null && owner != null && (m.Name == "Start" || m.Name == "Awake" || m.Name == "OnEnable"))
                {
                    owner.StartCoroutine(routine);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Engine.ReportException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in go._components.ToArray())
            {
                if (c._destroyed || !(c is MonoBehaviour))
                {
                    continue;
                }
                MethodInfo m = FindWithArgument(c.GetType(), name, value, hasValue);
                if (m == null)
                {
                    continue;
                }
                received = true;
                Invoke(m, c, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        private static MethodInfo FindWithArgument(Type type, string name, object value, bool hasValue)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                    {
                        return m;
                    }
                    if (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        return m;
                    }
                }
            }
            return null;
        }
    }
}
