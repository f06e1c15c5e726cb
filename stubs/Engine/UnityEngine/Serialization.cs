// Stand-in for Unity's serialization: which fields are serialized, never-null arrays/lists/strings, and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        // Public fields without [NonSerialized] and [SerializeField] ones, walking base classes; no statics or delegates.
        internal static FieldInfo[] Fields(Type type)
        {
            lock (cache)
            {
                FieldInfo[] found;
                if (cache.TryGetValue(type, out found)) return found;
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        // The field's type is never checked, so a public Dictionary or another
                        // type Unity cannot serialize is still listed and copied by Instantiate,
                        // where Unity would skip it.
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                    }
                found = list.ToArray();
                cache[type] = found;
                return found;
            }
        }

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        // Unity never leaves a serialized array, List or string null.
        internal static void FillNulls(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                Type t = f.FieldType;
                if (!(t == typeof(string) || t.IsArray || IsList(t)) || f.GetValue(c) != null) continue;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else f.SetValue(c, Activator.CreateInstance(t));
            }
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component) source = ((Component)original).go;
            if (source == null) return original.CloneAsset();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from == null || from is Transform) continue;
                Component to = (Component)pair.Value;
                foreach (FieldInfo f in Serialization.Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
                Serialization.FillNulls(to);
            }
            copy.name = source.name + "(Clone)";
            copy.tr.localPos = position ?? source.tr.position;
            copy.tr.localEuler = rotation.HasValue ? rotation.Value.eulerAngles : source.tr.eulerAngles;
            Engine.SetAsset(copy, false);
            copy.tr.Attach(null);
            Engine.RefreshActive(copy);
            return original is Component ? map[original] : copy;
        }

        // Builds the copy as an asset (no lifecycle yet): objects, transforms' values and fresh component instances.
        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name, true);
            g.activeSelfFlag = source.activeSelfFlag;
            g.tag = source.tag;
            g.layer = source.layer;
            g.tr.localPos = source.tr.localPos;
            g.tr.localScl = source.tr.localScl;
            g.tr.localEuler = source.tr.localEuler;
            map[source] = g;
            map[source.tr] = g.tr;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n;
                try { n = (Component)Activator.CreateInstance(c.GetType(), true); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); continue; }
                n.go = g;
                if (n is Behaviour) ((Behaviour)n).enabledFlag = ((Behaviour)c).enabledFlag;
                g.components.Add(n);
                map[c] = n;
            }
            if (parent != null) g.tr.Attach(parent);
            foreach (Transform child in source.tr.children.ToArray())
                if (!child.destroyed) CopyTree(child.go, g.tr, map);
            return g;
        }

        // Objects inside the copied hierarchy point into the copy; arrays and lists are new collections.
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value != null && Serialization.IsList(value.GetType()))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            // Any other value, including an instance of a [Serializable] class, is returned as is,
            // so the clone shares that object with the original; Unity gives the clone its own
            // copy of such a field.
            return value;
        }
    }
}
