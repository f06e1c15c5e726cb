// Stand-in for UnityEngine's Transform: the parent/child tree, local values and world position through parents' scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos, localScl = Vector3.one, localEuler;

        internal Transform() { }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = value; } }
        public Quaternion localRotation { get { return Quaternion.Euler(localEuler); } set { localEuler = value.eulerAngles; } }

        public Quaternion rotation
        {
            get { return parentTr == null ? localRotation : parentTr.rotation * localRotation; }
            set { localRotation = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
            set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTr == null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl); }
        }

        // Rotation is left out of the position maths: a point goes through each scale and offset up the tree.
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + Vector3.Scale(localScl, p);
            return parentTr == null ? v : parentTr.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentTr == null ? p : parentTr.InverseTransformPoint(p);
            return Divide(v - localPos, localScl, Vector3.zero);
        }

        static Vector3 Divide(Vector3 a, Vector3 b, Vector3 fallback)
        {
            return new Vector3(b.x == 0 ? fallback.x : a.x / b.x, b.y == 0 ? fallback.y : a.y / b.y, b.z == 0 ? fallback.z : a.z / b.z);
        }

        public Transform parent { get { return parentTr; } set { SetParent(value, true); } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTr)) return;
            for (Transform t = p; t != null; t = t.parentTr)
                if (t == this) { Debug.LogError("SetParent: a transform cannot become a child of itself"); return; }
            Vector3 worldPos = position, worldScale = lossyScale;
            Attach(p);
            // Only position and scale are carried over here, and the local Euler angles stay as
            // they were, so the world rotation changes under a rotated parent; Unity also keeps
            // the world rotation when worldPositionStays is true.
            if (worldPositionStays)
            {
                position = worldPos;
                if (p != null) localScl = Divide(worldScale, p.lossyScale, localScl);
                else localScl = worldScale;
            }
            Engine.RefreshActive(go);
        }

        // Links into the tree without touching local values or the lifecycle.
        internal void Attach(Transform p)
        {
            if (parentTr != null) parentTr.children.Remove(this);
            else Engine.roots.Remove(go);
            parentTr = p;
            if (p != null)
            {
                p.children.Add(this);
                if (go.isAsset != p.go.isAsset) Engine.SetAsset(go, p.go.isAsset);
            }
            else if (!go.isAsset && !go.destroyed) Engine.roots.Add(go);
        }

        public Transform root { get { return parentTr == null ? this : parentTr.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // A child by name, or a path of names "a/b/c" below this transform; inactive children too.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t.parentTr) if (t == parent) return true;
            return false;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        // The first T below this transform (active objects) whose object has that name.
        public T GetNGUIPart<T>(string name) where T : Component
        {
            foreach (T t in GetComponentsInChildren<T>())
                if (t.name == name) return t;
            return null;
        }
    }
}
