using UnityEngine;

/// <summary>
/// Holds no code; marks a prefab that an ObjectPool hands out.
/// </summary>
public class PoolableObject : MonoBehaviour
{
}
