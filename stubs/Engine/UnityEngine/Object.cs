// Stand-in for UnityEngine's Object: names, instance ids, Unity's null test, Destroy, Instantiate, FindObjectOfType.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int instanceId = ++lastId;
        string objName = "";
        internal bool destroyed, dying;

        public virtual string name { get { return objName; } set { objName = value; } }

        public int GetInstanceID() { return instanceId; }

        // Copy of a non-scene object (material, texture...) for Instantiate.
        internal Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = ++lastId;
            return copy;
        }

        // Unity's null test: a destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null), bNull = ReferenceEquals(b, null);
            if (aNull && bNull) return true;
            if (bNull) return a.destroyed;
            if (aNull) return b.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (ReferenceEquals(obj, null)) return;
            Engine.DestroyNow(obj);
        }

        /// <summary>
        /// The body is empty, so the call marks nothing; in Unity it keeps the object alive across
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, position, rotation);
        }

        /// <summary>
        /// The search goes through GetComponent and so matches only components: a type such as
        /// GameObject always gives null here, while Unity can return a GameObject.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject root in Engine.roots.ToArray())
            {
                Component c = root.FindInChildren(type, false);
                if (c != null) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectOfType(typeof(T)) as T;
        }
    }
}
