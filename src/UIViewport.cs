/*
 * Keeps this camera's viewport on the screen rectangle spanned by two world transforms as seen by
 * a source camera, which defaults to the main camera. The orthographic size is scaled by the
 * rectangle's height.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;

	void Start()
	{
		mCam = GetComponent<Camera>();
		if(sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 botRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// For example, corners at (100,500) and (300,200) on a 1000×1000 screen give x
				// 0.1, y 0.2, width 0.2, height 0.3.
				Rect rect = new Rect(
					topLeftPos.x / Screen.width,
					botRightPos.y / Screen.height,
					(botRightPos.x - topLeftPos.x) / Screen.width,
					(topLeftPos.y - botRightPos.y) / Screen.height);

				float size = (fullSize * rect.height);
				// Values are only assigned when they differ from the camera's current ones.
				if(rect != mCam.rect)
				{
					mCam.rect = rect;
				}
				if(mCam.orthographicSize != size)
				{
					mCam.orthographicSize = size;
				}
				mCam.enabled = true;
			}
			else
			{
				// The camera turns off while the top-left marker is inactive.
				mCam.enabled = false;
			}
		}
	}
}
