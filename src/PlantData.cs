using UnityEngine;

[CreateAssetMenu(menuName = "Yarrrdmen/Plant Data")]
public class PlantData : ScriptableObject
{
	public PlantController Prefab;
	public Sprite Thumbnail;

	/// <summary>
	/// Levels are fractions from 0 to 1 along the plant's progress and water bars.
	/// </summary>
	public float SproutProgressLevel = 0.3f;
	public float GrowingProgressLevel = 0.6f;
	public float DryWaterLevel = 0.2f;
	public float DrownWaterLevel = 0.8f;
}
