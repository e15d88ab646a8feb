using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out inactive pooled objects, instantiating the prefab only when none is left.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	[SerializeField]
	private PoolableObject prefab;

	private readonly Queue<PoolableObject> pooledObjects = new Queue<PoolableObject>();

	public PoolableObject RequestObject(Vector3 position, Quaternion rotation, Transform parent)
	{
		if (pooledObjects.Count == 0)
		{
			return Object.Instantiate(prefab, position, rotation, parent);
		}
		PoolableObject pooledObject = pooledObjects.Dequeue();
		pooledObject.transform.parent = parent;
		pooledObject.transform.position = position;
		pooledObject.transform.rotation = rotation;
		pooledObject.gameObject.SetActive(true);
		return pooledObject;
	}

	/// <summary>
	/// Kept under the pool, so a returned object survives scene loads with it.
	/// </summary>
	public void ReturnObject(PoolableObject pooledObject, float delay)
	{
		Tween.DelayedMethod(delay, () =>
		{
			pooledObject.gameObject.SetActive(false);
			pooledObject.transform.parent = transform;
			pooledObjects.Enqueue(pooledObject);
		});
	}
}
