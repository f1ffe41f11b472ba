// Stand-in for Unity's message dispatch (outside code, not in the repository).
// Calls a MonoBehaviour's messages by name, as Unity does, public or not, declared in its class or a base class.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static Dictionary<Type, Dictionary<string, MethodInfo>> sCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // The method with no parameter or one; withArg says which is preferred when both exist. Null if none.
        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            Dictionary<string, MethodInfo> methods;
            if (!sCache.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                sCache[type] = methods;
            }
            string key = withArg ? name + "/1" : name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo other = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    int count = m.GetParameters().Length;
                    if (count == (withArg ? 1 : 0))
                    {
                        found = m;
                        break;
                    }
                    if (count <= 1 && other == null)
                        other = m;
                }
                if (found == null)
                    found = other;
                if (found != null)
                    break;
            }
            methods[key] = found;
            return found;
        }

        // A lifecycle message (Awake, Start, Update...).
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, false);
            if (m != null)
                Invoke(mb, m, null);
        }

        // An exception in the game's code is printed, as Unity logs it, and the caller goes on.
        internal static void Invoke(MonoBehaviour mb, MethodInfo m, object value)
        {
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Engine.LogException(e);
            }
        }

        // SendMessage to one object: true when some MonoBehaviour had the method.
        internal static bool SendToObject(GameObject go, string name, object value)
        {
            if (go.mAsset || !go.activeInHierarchy)
                return false;
            bool found = false;
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (ReferenceEquals(mb, null) || mb.mDestroyed)
                    continue;
                MethodInfo m = Find(mb.GetType(), name, value != null);
                if (m == null)
                    continue;
                found = true;
                Invoke(mb, m, value);
            }
            return found;
        }
    }
}
