using UnityEngine;

/// <summary>
/// Attaching this script to any camera will maintain the viewport in such a way that the bounds of the two widgets always stay within view.
/// Both widgets should be within this camera's view to begin with.
/// The NGUI's Root component's Fit To Screen must NOT be set in order for this to work properly, as both approaches them conflict.
/// Use this approach -- attach this script to a secondary camera, and attach a UIPersistentCamera to your UI.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Cache the camera and the source camera.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the viewport each frame based on the specified transforms.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom edge comes from bottomRight and the height is
			// v0.y - v1.y. On a 1000x500 screen with topLeft at (100,400) and bottomRight at
			// (600,100), this gives (0.1, 0.2, 0.5, 0.6).
			Rect r = new Rect(v0.x / Screen.width, v1.y / Screen.height, (v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
			// The orthographic size scales with the viewport height so content keeps its on-screen
			// scale. For example, fullSize 1 and height 0.6 give 0.6.
			float size = fullSize * r.height;

			// Assign only on change so the camera isn't rewritten every frame.
			if (r != mCam.rect) mCam.rect = r;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
