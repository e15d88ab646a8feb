/*
 * Updates one plant each frame once its hole is covered. Water rises while the plant is watered
 * and drains otherwise. Progress builds only while the water level is within range, and the stats
 * UI mirrors both values and the warning each frame. When progress is full the plant reports once
 * to the mission manager.
 */
using UnityEngine;

/// <summary>
/// Grows once its hole is covered, and only while its water stays between the dry and drown levels.
/// </summary>
public class PlantController : MonoBehaviour
{
	public UIPlantStats PlantStats;

	[SerializeField]
	private float growthTimeInSeconds = 10f;
	[SerializeField]
	private float waterLostPerSecond = 0.02f;
	[SerializeField]
	private float waterGainedPerSecond = 0.3f;

	private PlantData data;
	private float progress;
	private float waterLevel;
	private bool isGrowing;
	private bool isWatered;

	public PlantLifePhase LifePhase { get; private set; }

	public void SetupPlant(PlantData plantData)
	{
		data = plantData;
		LifePhase = PlantLifePhase.Seed;
		progress = 0f;
		// The water level starts at 0, below the default dry level of 0.2, so a new plant neither
		// grows nor clears its warning until watered.
		waterLevel = 0f;
		PlantStats.Setup(data);
		PlantStats.SetActive(false);
	}

	public void OnHoleCovered()
	{
		isGrowing = true;
		PlantStats.SetActive(true);
	}

	public void StartWatering()
	{
		isWatered = true;
	}

	public void StopWatering()
	{
		isWatered = false;
	}

	private void Update()
	{
		if (!isGrowing || LifePhase == PlantLifePhase.Done)
		{
			return;
		}
		float waterChange = (isWatered ? waterGainedPerSecond : 0f) - waterLostPerSecond;
		// With the defaults, watering gives a net gain of 0.28 per second, so from empty the plant
		// reaches the dry level 0.2 after about 0.71 s.
		waterLevel = Mathf.Clamp01(waterLevel + waterChange * Time.deltaTime);
		bool waterInRange = waterLevel >= data.DryWaterLevel && waterLevel <= data.DrownWaterLevel;
		if (waterInRange)
		{
			progress = Mathf.Min(progress + Time.deltaTime / growthTimeInSeconds, 1f);
		}
		PlantStats.SetProgressLevel(progress);
		PlantStats.SetWaterLevel(waterLevel);
		PlantStats.SetWaterWarningState(!waterInRange);
		if (progress >= 1f)
		{
			// Done makes Update return early, so OnPlantGrown is sent only once per plant.
			LifePhase = PlantLifePhase.Done;
			if (MissionManager.Instance != null)
			{
				MissionManager.Instance.OnPlantGrown(data);
			}
		}
		else if (progress >= data.GrowingProgressLevel)
		{
			LifePhase = PlantLifePhase.Growing;
		}
		else if (progress >= data.SproutProgressLevel)
		{
			LifePhase = PlantLifePhase.Sprout;
		}
	}
}
