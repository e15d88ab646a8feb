/*
 * Each frame, including in edit mode, copies a CameraProperties asset onto this camera. It sets
 * field of view, anchor position and orientation, then backs off along the view axis by Distance
 * and shifts by RelativeOffset along right and up. The camera and transform are cached on the
 * first Update.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraController : MonoBehaviour
{
	public CameraProperties Properties;

	private Camera thisCamera;
	private Transform thisTransform;
	private bool initialized;

	private void Update()
	{
		if (!initialized)
		{
			Initialize();
		}
		if (Properties != null)
		{
			ApplyProperties();
		}
	}

	private void Initialize()
	{
		thisCamera = GetComponent<Camera>();
		thisTransform = transform;
		initialized = true;
	}

	private void ApplyProperties()
	{
		thisCamera.fieldOfView = Properties.Fov;
		thisTransform.position = Properties.AnchorPoint;
		thisTransform.eulerAngles = Properties.Orientation;
		// Example: with Distance 10 and offset (2,1), the camera ends 10 units behind the anchor,
		// 2 to its right and 1 up.
		Vector3 localPosition = thisTransform.localPosition;
		localPosition += thisTransform.forward * -Properties.Distance;
		localPosition += thisTransform.right * Properties.RelativeOffset.x;
		localPosition += thisTransform.up * Properties.RelativeOffset.y;
		thisTransform.localPosition = localPosition;
	}
}
