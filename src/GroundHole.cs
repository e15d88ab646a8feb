/*
 * A dug hole that tracks whether it holds a seed and whether it has been covered with soil.
 * Covering hides the mask, spawns the covered-hole prefab and notifies any plant; RemoveGrounding
 * reverses it. Both play a pooled dirt effect that is handed back after two seconds.
 */
using UnityEngine;

public class GroundHole : MonoBehaviour
{
	public bool alreadyGrounded;

	[Header("Prefabs")]
	[SerializeField]
	private GameObject groundHole;
	public bool hasSeed;

	[Header("References")]
	[SerializeField]
	private Renderer holeMask;
	private GameObject groundedHole;
	public PlantController ThisPlant;

	/// <summary>
	/// The plant is notified before the mask and flag change, and the spawned object is kept in
	/// groundedHole so RemoveGrounding can destroy it.
	/// </summary>
	public void GroundingHole()
	{
		if (ThisPlant != null)
		{
			ThisPlant.OnHoleCovered();
		}
		holeMask.enabled = false;
		groundedHole = Object.Instantiate(groundHole, transform.position, Quaternion.identity);
		alreadyGrounded = true;
		// The dirt effect is rotated -90 degrees on X and returned to the pool right away with a 2
		// second delay.
		PoolableObject poolableObject = GameManager.Instance.DirtPool.RequestObject(transform.position, Quaternion.Euler(-90f, 0f, 0f), null);
		GameManager.Instance.DirtPool.ReturnObject(poolableObject, 2f);
	}

	/// <summary>
	/// Spawns the plant from plantData.Prefab at the hole and hands it the data; callers such as
	/// Seeds check hasSeed and alreadyGrounded first.
	/// </summary>
	public void PlantSeed(PlantData plantData)
	{
		Debug.Log("added seed");
		ThisPlant = Object.Instantiate(plantData.Prefab, transform.position, Quaternion.identity);
		ThisPlant.SetupPlant(plantData);
		hasSeed = true;
	}

	public void RemoveGrounding()
	{
		PoolableObject poolableObject = GameManager.Instance.DirtPool.RequestObject(transform.position, Quaternion.Euler(-90f, 0f, 0f), null);
		GameManager.Instance.DirtPool.ReturnObject(poolableObject, 2f);
		Object.Destroy(groundedHole);
		alreadyGrounded = false;
		holeMask.enabled = true;
	}
}
