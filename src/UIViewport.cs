/*
 * Each frame, fits this camera's viewport to the on-screen rectangle spanned by two world-space
 * corner transforms as seen through sourceCamera, and scales its orthographic size with that
 * rectangle's height.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a camera turns it into an orthographic panel-viewport camera you can use to display things.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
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
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Screen y grows upward, so the bottom edge comes from bottomRight and the height is
            // top minus bottom; dividing by the screen size gives the 0 to 1 viewport range.
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            // For example, a panel covering half the screen height with fullSize 1 gives an
            // orthographic size of 0.5.
            float size = fullSize * rect.height;
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
