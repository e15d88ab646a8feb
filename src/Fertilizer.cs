using System;
using UnityEngine;
using UnityEngine.Events;

public class Fertilizer : InteractableItem
{
	protected override void Start()
	{
		base.Start();
		ItemType = ItemsToHold.Fertilizer;
	}

	private void OnEnable()
	{
		// Delegate.Remove with a new delegate works because delegates compare by target and
		// method.
		SubscribeEvent = (UnityAction)Delegate.Combine(SubscribeEvent, new UnityAction(SubscribeToUseItem));
	}

	private void OnDisable()
	{
		SubscribeEvent = (UnityAction)Delegate.Remove(SubscribeEvent, new UnityAction(SubscribeToUseItem));
	}

	public void SubscribeToUseItem()
	{
		OnPressDownItem = (UnityAction)Delegate.Combine(OnPressDownItem, new UnityAction(UseWateringCan));
	}

	/// <summary>
	/// Anything but a filled-in hole on the target tile only blinks it.
	/// </summary>
	private void UseWateringCan()
	{
		GridTile currentTile = ConnectedActor.TargetTile.CurrentTile;
		GroundHole hole = currentTile.Hole;
		if (hole != null && hole.alreadyGrounded)
		{
			Debug.Log("using fertilizer");
		}
		else
		{
			ConnectedActor.TargetTile.BlinkTargetTile();
		}
	}
}
