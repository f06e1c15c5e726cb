// Stand-in for UnityEngine's colliders, renderers, Light, Animation, Physics.Raycast and Ray: plain state, boxes for hits.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Bounds localBounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class Light : Behaviour { }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        // The nearest enabled BoxCollider of an active object that the ray meets (boxes axis-aligned, in world space).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            // The default mask of -1 takes every layer, while Unity's default skips the Ignore
            // Raycast layer; only BoxCollider is ever hit here, and it is not turned with its
            // transform's rotation as in Unity.
            hitInfo = new RaycastHit();
            float best = distance;
            bool found = false;
            foreach (GameObject root in Engine.roots.ToArray())
                foreach (BoxCollider box in root.GetComponentsInChildren<BoxCollider>())
                {
                    if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                    float t;
                    if (Hit(ray, box, out t) && t <= best)
                    {
                        best = t;
                        found = true;
                        hitInfo = new RaycastHit { collider = box, point = ray.GetPoint(t), distance = t };
                    }
                }
            return found;
        }

        static bool Hit(Ray ray, BoxCollider box, out float hit)
        {
            Vector3 c = box.transform.TransformPoint(box.center);
            Vector3 s = Vector3.Scale(box.transform.lossyScale, box.size);
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - Math.Abs(s.x) / 2, c.y - Math.Abs(s.y) / 2, c.z - Math.Abs(s.z) / 2 };
            float[] hi = { c.x + Math.Abs(s.x) / 2, c.y + Math.Abs(s.y) / 2, c.z + Math.Abs(s.z) / 2 };
            // With tMin starting at 0, a ray that starts inside a box hits it at distance 0; Unity
            // does not report colliders that contain the ray's origin.
            float tMin = 0, tMax = float.PositiveInfinity;
            hit = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            hit = tMin;
            return true;
        }
    }
}
