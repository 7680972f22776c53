/*
 * Each frame after other updates, projects two marker transforms through a source camera into
 * screen space and sets this camera's normalized viewport to the box between them, scaling its
 * orthographic size by that box's height. The source defaults to the main camera when none is
 * assigned.
 */
using UnityEngine;

/// <summary>
/// Attach to a viewport camera with this script to adjust the camera's rectangle relative to another camera.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : UnityEngine.MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rectangles use screen fractions with the origin at bottom-left, so the
			// bottom-right marker supplies the bottom edge; e.g. tl=(100,500), br=(300,200) on a
			// 1000x1000 screen gives (0.1, 0.2, 0.2, 0.3).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float size = fullSize * rect.height;

			// Both values are written only when they differ from the current ones.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
