/*
 * Watering item driven by press and release. A press plays the water animation, shows the
 * particles, and starts watering only if the targeted hole is covered and holds a plant. A release
 * unlocks inputs, stops the animation and any watering, and hides the particles.
 */
using UnityEngine;

public class WateringCan : InteractableItem
{
	/// <summary>
	/// Kept from the press so the release stops that plant even if the target tile changed
	/// meanwhile.
	/// </summary>
	private PlantController plantBeingWatered;

	[SerializeField]
	private GameObject waterParticle;

	protected override void Start()
	{
		base.Start();
		ItemType = ItemsToHold.WateringCan;
	}

	private void OnEnable()
	{
		SubscribeEvent += SubscribeToUseItem;
	}

	private void OnDisable()
	{
		SubscribeEvent -= SubscribeToUseItem;
	}

	public void SubscribeToUseItem()
	{
		OnPressDownItem += UseWateringCan;
		OnPressUpItem += EndExecutingWateringCanCommand;
		ConnectedActor.OnUseAnimatedAction += ExecuteWateringCanCommand;
	}

	private void ExecuteWateringCanCommand()
	{
	}

	private void UseWateringCan()
	{
		GridTile currentTile = ConnectedActor.TargetTile.CurrentTile;
		GroundHole hole = currentTile.Hole;
		// The two null checks on currentTile.Hole come first, so a tile without a hole or plant
		// never reaches alreadyGrounded.
		if (currentTile.Hole != null && currentTile.Hole.ThisPlant != null && hole.alreadyGrounded)
		{
			plantBeingWatered = currentTile.Hole.ThisPlant;
			plantBeingWatered.StartWatering();
		}
		// The animation and particles start even with nothing to water.
		ConnectedActor.Animations.Water();
		waterParticle.SetActive(true);
	}

	private void EndExecutingWateringCanCommand()
	{
		ConnectedActor.Inputs.lockInputs = false;
		ConnectedActor.Animations.StopWatering();
		if (plantBeingWatered != null)
		{
			plantBeingWatered.StopWatering();
		}
		waterParticle.SetActive(false);
	}
}
