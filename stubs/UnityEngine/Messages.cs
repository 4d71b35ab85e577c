// Stands in for Unity's message dispatch: finds Awake, Update, OnTriggerEnter... on a MonoBehaviour by name (any access level, base classes too) and logs what they throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The method `name` with `argCount` parameters (0 or 1), from the most derived class down to MonoBehaviour.
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (s_Cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            s_Cache[key] = found;
            return found;
        }

        // Calls a message without arguments, if the script has it.
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m != null) Invoke(mb, m, null);
        }

        // Calls a message with one argument (or the script's argument-less form of it); true when the script had it.
        internal static bool SendWithValue(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name, 1);
            if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                Invoke(mb, m, new object[] { value });
                return true;
            }
            m = Find(mb.GetType(), name, 0);
            if (m != null)
            {
                Invoke(mb, m, null);
                return true;
            }
            return false;
        }

        // Runs it; what it throws is logged as Unity logs it and the frame goes on. A returned IEnumerator runs as a coroutine.
        internal static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
                {
                    Scheduler.Start(mb, routine, null);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, mb);
            }
            catch (Exception e)
            {
                Debug.LogException(e, mb);
            }
        }
    }
}
