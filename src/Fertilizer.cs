/*
 * Held item reacting to a press by checking the targeted tile's hole. A covered hole only logs a
 * message; anything else makes the target tile blink.
 */
using UnityEngine;

public class Fertilizer : InteractableItem
{
	protected override void Start()
	{
		base.Start();
		ItemType = ItemsToHold.Fertilizer;
	}

	private void OnEnable()
	{
		// The -= in OnDisable removes this handler because delegates compare by target and method.
		SubscribeEvent += SubscribeToUseItem;
	}

	private void OnDisable()
	{
		SubscribeEvent -= SubscribeToUseItem;
	}

	/// <summary>
	/// Reached through SubscribeEvent when the base fires SubscribeAvailableEvents; RemoveEvents
	/// later clears OnPressDownItem again.
	/// </summary>
	public void SubscribeToUseItem()
	{
		OnPressDownItem += UseFertilizer;
	}

	private void UseFertilizer()
	{
		// Reads the tile at press time, since this handler runs directly on the press with no
		// animation step.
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
