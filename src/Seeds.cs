/*
 * Seed item where a press starts the planting animation. The animation event then plants PlantData
 * into the targeted hole if it is uncovered and empty, otherwise blinks the tile.
 */
using UnityEngine;

public class Seeds : InteractableItem
{
	public PlantData PlantData;

	protected override void Start()
	{
		base.Start();
		ItemType = ItemsToHold.Seeds;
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
		OnPressDownItem += PlantSeed;
		// Because the effect runs from the animation event, the tile is read when the event fires,
		// not when the button went down.
		ConnectedActor.OnUseAnimatedAction += ExecutePlantSeedCommand;
	}

	private void PlantSeed()
	{
		ConnectedActor.Animations.PlantSeed();
	}

	private void ExecutePlantSeedCommand()
	{
		GridTile currentTile = ConnectedActor.TargetTile.CurrentTile;
		GroundHole hole = currentTile.Hole;
		// A hole that already has a seed or is covered is rejected, so one hole never gets two
		// plants.
		if (hole != null && !hole.hasSeed && !hole.alreadyGrounded)
		{
			hole.PlantSeed(PlantData);
		}
		else
		{
			ConnectedActor.TargetTile.BlinkTargetTile();
		}
	}
}
