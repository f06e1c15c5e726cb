// Stand-in for Unity's message dispatch: finds methods by name on a component's class and its base classes, any visibility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        // Methods of that name, most derived class first.
        static MethodInfo[] Find(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            lock (cache)
            {
                if (cache.TryGetValue(key, out found)) return found;
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(Declared))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
                found = list.ToArray();
                cache[key] = found;
            }
            return found;
        }

        // With a value: a one-parameter method that takes it, else a parameterless one; without: parameterless first.
        internal static MethodInfo Pick(Type type, string name, object value)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in Find(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; }
                else if (one == null && Accepts(ps[0].ParameterType, value)) one = m;
            }
            if (value == null) return none ?? one;
            return one ?? none;
        }

        static bool Accepts(Type p, object value)
        {
            object dummy;
            return Convert(p, value, out dummy);
        }

        static bool Convert(Type p, object value, out object result)
        {
            result = value;
            if (value == null) return !p.IsValueType;
            if (p.IsInstanceOfType(value)) return true;
            if (p == typeof(Vector3) && value is Vector2) { result = (Vector3)(Vector2)value; return true; }
            if (p == typeof(Vector2) && value is Vector3) { result = (Vector2)(Vector3)value; return true; }
            if (p == typeof(Color) && value is Color32) { result = (Color)(Color32)value; return true; }
            if (p.IsPrimitive && value is IConvertible && value.GetType().IsPrimitive)
            {
                try { result = System.Convert.ChangeType(value, p); return true; } catch (Exception) { return false; }
            }
            return false;
        }

        // Invokes a message method; a script exception is logged, as Unity does.
        internal static object Call(object target, MethodInfo m, object value)
        {
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                object arg;
                Convert(m.GetParameters()[0].ParameterType, value, out arg);
                args = new[] { arg };
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        // Awake, Start, Update... (a Start that returns IEnumerator runs as a coroutine).
        internal static void CallLifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo m = null;
            foreach (MethodInfo c in Find(mb.GetType(), name))
                if (c.GetParameters().Length == 0) { m = c; break; }
            if (m == null) return;
            IEnumerator routine = Call(mb, m, null) as IEnumerator;
            if (routine != null) mb.StartCoroutine(routine);
        }

        // One component; a method that returns IEnumerator is started as a coroutine on it. False when none matches.
        internal static bool SendTo(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Pick(mb.GetType(), name, value);
            if (m == null) return false;
            IEnumerator routine = Call(mb, m, value) as IEnumerator;
            if (routine != null && !mb.destroyed) mb.StartCoroutine(routine);
            return true;
        }

        // Every MonoBehaviour of the object, enabled or not.
        internal static bool SendToObject(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed) received |= SendTo(mb, name, value);
            }
            return received;
        }
    }
}
