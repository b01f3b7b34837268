using UnityEngine;

/// <summary>
/// Attaching this script to a camera will enable you to link it to an object called "Viewport",
/// effectively creating a 2D rectangle in 3D space. Attach objects to the viewport and the corners of the
/// viewport as children, and the camera will manage them.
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
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            // Screen points have their origin at the bottom left, so topLeft gives the larger y.
            Vector3 p0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 p1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
            
            // On a 1000x500 screen, p0 (100,400) and p1 (300,100) give the normalized rect (0.1,
            // 0.2, 0.2, 0.6).
            Rect rect = new Rect(p0.x / Screen.width, p1.y / Screen.height,
                (p1.x - p0.x) / Screen.width,
                (p0.y - p1.y) / Screen.height);

            // fullSize is the orthographic size used when the rect spans the full screen height.
            float orthoSize = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != orthoSize) mCam.orthographicSize = orthoSize;
        }
    }
}
