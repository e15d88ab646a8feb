/*
 * Gives the object a random local orientation at start, then moves it along its local axis at
 * speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
	public float speed = 30f;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	public bool gravity;
	private Vector3 dir;

	private void Start()
	{
		// Each angle is 0..360 and is then scaled by the matching rotation component, so with the
		// default (0,0,1) only the roll is random.
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}

	private void Update()
	{
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
