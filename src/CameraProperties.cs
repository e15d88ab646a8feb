/*
 * Asset holding one camera setup, which CameraController applies each frame. It stores field of
 * view, anchor point, Euler orientation, back-off distance and right/up offset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Yarrrdmen/Camera Properties")]
public class CameraProperties : ScriptableObject
{
	public int Fov = 35;
	public float Distance = 10f;
	public Vector3 AnchorPoint;
	public Vector3 Orientation;
	public Vector2 RelativeOffset;
}
