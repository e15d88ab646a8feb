/*
 * Moves the object every frame along a direction fixed at start, scaled by speed. Gravity
 * optionally adds Physics.gravity drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	public float speed = 30f;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	public bool gravity;
	private Vector3 dir;

	private void Start()
	{
		// All three values lie in 0..360, so the normalized vector has no negative components
		// before axis masks it and baseDir is added.
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
		dir.Scale(axis);
		dir += baseDir;
	}

	private void Update()
	{
		transform.Translate(dir * speed * Time.deltaTime);
		if (gravity)
		{
			transform.Translate(Physics.gravity * Time.deltaTime);
		}
	}
}
