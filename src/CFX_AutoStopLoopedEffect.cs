/*
 * Counts down effectDuration from each enable, then stops the particle system and its children and
 * disables any CFX_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	private float remainingDuration;

	private void OnEnable()
	{
		remainingDuration = effectDuration;
	}

	private void Update()
	{
		// Skips once the countdown has run out, so the stop happens only on the frame it crosses
		// zero.
		if (!(remainingDuration > 0f))
		{
			return;
		}
		remainingDuration -= Time.deltaTime;
		if (!(remainingDuration <= 0f))
		{
			return;
		}
		GetComponent<ParticleSystem>().Stop(true);
		CFX_Demo_Translate translate = gameObject.GetComponent<CFX_Demo_Translate>();
		if (translate != null)
		{
			translate.enabled = false;
		}
	}
}
