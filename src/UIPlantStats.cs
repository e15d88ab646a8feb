/*
 * Drives a plant's progress and water bars. Setup places threshold marks along each bar from
 * PlantData levels. The setters then update slider values, the warning icon and the panel's
 * visibility.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class UIPlantStats : MonoBehaviour {
	[Header("Progress Bar")]
	public Slider ProgressBarSlider;

	public RectTransform SproutMark;
	public RectTransform GrowingMark;

	public RectTransform MinProgressMark;
	public RectTransform MaxProgressMark;
    
	[Header("Water Bar")]
	public Image WaterWarningIcon;
	public Slider WaterBarSlider;

	public RectTransform DryMark;
	public RectTransform DrownMark;

	public RectTransform MinWaterMark;
	public RectTransform MaxWaterMark;

	public void Setup(PlantData data) {
		Vector2 minProgress = MinProgressMark.anchoredPosition;
		Vector2 maxProgress = MaxProgressMark.anchoredPosition;

		// Each mark sits at the given fraction between the min and max anchors, so with min (0,0)
		// and max (200,0) a level of 0.25 puts it at (50,0).
		SproutMark.anchoredPosition = Vector3.Lerp(minProgress, maxProgress, data.SproutProgressLevel);
		GrowingMark.anchoredPosition = Vector3.Lerp(minProgress, maxProgress, data.GrowingProgressLevel);

		Vector2 minWater = MinWaterMark.anchoredPosition;
		Vector2 maxWater = MaxWaterMark.anchoredPosition;

		// A dry level within 0.005 of zero would overlap the bar's start, so that mark is hidden
		// instead.
		if (Math.Abs(data.DryWaterLevel) >= 0.005f) {
			DryMark.anchoredPosition = Vector3.Lerp(minWater, maxWater, data.DryWaterLevel);
		} else {
			DryMark.gameObject.SetActive(false);
		}

		// Likewise a drown level within 0.005 of one would sit on the bar's end.
		if (Math.Abs(data.DrownWaterLevel - 1) >= 0.005f) {
			DrownMark.anchoredPosition = Vector3.Lerp(minWater, maxWater, data.DrownWaterLevel);
		} else {
			DrownMark.gameObject.SetActive(false);
		}

		// The warning icon starts hidden until a caller enables it.
		SetWaterWarningState(false);
	}

	public void SetProgressLevel(float progressLevel) {
		ProgressBarSlider.value = progressLevel;
	}

	public void SetWaterWarningState(bool enabled) {
		WaterWarningIcon.enabled = enabled;
	}

	public void SetWaterLevel(float waterLevel) {
		WaterBarSlider.value = waterLevel;
	}

	public void SetActive(bool toEnable) {
		gameObject.SetActive(toEnable);
	}
}
