using System;
using UnityEngine;
using UnityEngine.Events;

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
		SubscribeEvent = (UnityAction)Delegate.Combine(SubscribeEvent, new UnityAction(SubscribeToUseItem));
	}

	private void OnDisable()
	{
		SubscribeEvent = (UnityAction)Delegate.Remove(SubscribeEvent, new UnityAction(SubscribeToUseItem));
	}

	/// <summary>
	/// A press starts the planting animation; planting itself happens when the animation calls
	/// UseAction.
	/// </summary>
	public void SubscribeToUseItem()
	{
		OnPressDownItem = (UnityAction)Delegate.Combine(OnPressDownItem, new UnityAction(PlantSeed));
		PlayerActor connectedActor = ConnectedActor;
		connectedActor.OnUseAnimatedAction = (UnityAction)Delegate.Combine(connectedActor.OnUseAnimatedAction, new UnityAction(ExecutePlantSeedCommand));
	}

	private void PlantSeed()
	{
		ConnectedActor.Animations.PlantSeed();
	}

	private void ExecutePlantSeedCommand()
	{
		GridTile currentTile = ConnectedActor.TargetTile.CurrentTile;
		GroundHole hole = currentTile.Hole;
		// Plants only into an open hole that has no seed yet; otherwise the tile blinks.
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
