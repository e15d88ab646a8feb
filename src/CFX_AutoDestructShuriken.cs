/*
 * Polls the attached particle system every half second while enabled. Once no particles remain, it
 * deactivates the object if OnlyDeactivate is set and destroys it otherwise.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	private void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	private IEnumerator CheckIfAlive()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();
		while (ps != null)
		{
			yield return new WaitForSeconds(0.5f);
			// IsAlive(true) also counts child particle systems, so nested effects must finish too.
			if (ps.IsAlive(true))
			{
				continue;
			}
			if (OnlyDeactivate)
			{
				gameObject.SetActive(false);
				break;
			}
			Object.Destroy(gameObject);
			break;
		}
	}
}
