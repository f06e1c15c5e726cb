// Stand-in for UnityEngine's GameObject: components, activation, Find and messages over its Transform tree.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform tr;
        internal bool activeSelfFlag = true;
        internal bool isAsset;      // a prefab asset: not in the scene, no lifecycle
        internal bool activeState;  // activeInHierarchy as the lifecycle last saw it

        /// <summary>
        /// Any string is accepted here; in Unity, setting a tag that is not defined in the tag
        /// manager throws.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept here, whereas Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            if (!asset)
            {
                Engine.roots.Add(this);
                activeState = true;
            }
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public bool activeInHierarchy
        {
            get { return !isAsset && !destroyed && ActiveInTree; }
        }

        // Active by the activeSelf chain, ignoring whether the object is an asset (for searches).
        internal bool ActiveInTree
        {
            get { return activeSelfFlag && (tr.parentTr == null || tr.parentTr.go.ActiveInTree); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Engine.RefreshActive(this);
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract
                || componentType == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add " + componentType);
                return null;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            Component c;
            try { c = (Component)Activator.CreateInstance(componentType, true); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            c.go = this;
            components.Add(c);
            Serialization.FillNulls(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy) Engine.Activate(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }

        public Component GetComponentInChildren(Type type) { return FindInChildren(type, false); }

        public T GetComponentInChildren<T>() { return (T)(object)FindInChildren(typeof(T), false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = tr; t != null; t = t.parentTr)
            {
                if (!t.go.ActiveInTree) continue;
                Component c = t.go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        // Depth-first search over this object and its children; only active ones unless includeInactive.
        internal Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !ActiveInTree) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in tr.children.ToArray())
            {
                c = child.go.FindInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !ActiveInTree) return;
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            foreach (Transform child in tr.children.ToArray()) child.go.CollectInChildren(type, includeInactive, list);
        }

        static T[] Cast<T>(Component[] found)
        {
            T[] result = new T[found.Length];
            for (int i = 0; i < found.Length; i++) result[i] = (T)(object)found[i];
            return result;
        }

        // "A/B/C" is a path from a scene root; a plain name is searched through every active object.
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in Engine.roots.ToArray())
                {
                    if (root.name != first || !root.activeInHierarchy) continue;
                    Transform t = slash < 0 ? root.tr : root.tr.Find(path.Substring(slash + 1));
                    if (t != null && t.go.activeInHierarchy) return t.go;
                }
                return null;
            }
            foreach (GameObject root in Engine.roots.ToArray())
            {
                GameObject found = root.FindByName(name);
                if (found != null) return found;
            }
            return null;
        }

        GameObject FindByName(string n)
        {
            if (!activeInHierarchy) return null;
            if (name == n) return this;
            foreach (Transform child in tr.children.ToArray())
            {
                GameObject found = child.go.FindByName(n);
                if (found != null) return found;
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = activeInHierarchy && Messages.SendToObject(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Broadcast(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
        }

        bool Broadcast(string methodName, object value)
        {
            if (!activeInHierarchy) return false;
            bool received = Messages.SendToObject(this, methodName, value);
            foreach (Transform child in tr.children.ToArray())
                received |= child.go.Broadcast(methodName, value);
            return received;
        }
    }
}
