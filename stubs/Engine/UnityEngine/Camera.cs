// Stand-in for UnityEngine's Camera: an orthographic camera mapping screen pixels to world units around its position.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 1f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public Rect rect = new Rect(0, 0, 1, 1);

        // The enabled camera of an active object tagged "MainCamera", else the first enabled one.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject root in Engine.roots.ToArray())
                    foreach (Camera cam in root.GetComponentsInChildren<Camera>())
                    {
                        if (!cam.enabled) continue;
                        if (cam.tag == "MainCamera") return cam;
                        if (first == null) first = cam;
                    }
                // Unity returns null when no enabled camera is tagged MainCamera, but this stub
                // falls back to the first enabled camera.
                return first;
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Mathf.Max(1, Screen.height); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float u = UnitsPerPixel;
            return new Vector3(c.x + (p.x - Screen.width * 0.5f) * u, c.y + (p.y - Screen.height * 0.5f) * u, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float u = UnitsPerPixel;
            return new Vector3((p.x - c.x) / u + Screen.width * 0.5f, (p.y - c.y) / u + Screen.height * 0.5f, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), Vector3.forward);
        }
    }
}
