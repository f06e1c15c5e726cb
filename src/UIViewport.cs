using UnityEngine;

/// <summary>
/// Attaching this script to a camera allows you to specify a specific portion
/// of the screen to present through that camera. For example, if you look at
/// the NGUI's UI Panel, you can see how it can take on the area specified by
/// two anchor points, and how it automatically adjusts its size and the size
/// of its contents when the screen dimensions get changed.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start ()
    {
        mCam = camera;
        // With no source camera set, the anchors are projected through the main camera.
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 sp0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 sp1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y grows upward, so bottomRight gives the bottom edge. Anchors at (100,600)
            // and (500,200) on 1000x800 give x 0.1, y 0.25, w 0.4, h 0.5.
            Rect rect = new Rect(sp0.x / Screen.width, sp1.y / Screen.height,
                                 (sp1.x - sp0.x) / Screen.width, (sp0.y - sp1.y) / Screen.height);

            // Orthographic size follows the region's height so content keeps its scale: height 0.5
            // with fullSize 1 gives 0.5.
            float os = fullSize * rect.height;
            // Assigns only on change, since this runs every frame, in edit mode too.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != os) mCam.orthographicSize = os;
        }
    }
}
