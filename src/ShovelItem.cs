/*
 * Shovel item whose press plays the dig animation; the animation event then acts on the targeted
 * tile. A free tile gets a new hole and dirt effect, and an open hole gets covered. A covered hole
 * without a plant is reopened, and anything else blinks the tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShovelItem : InteractableItem
{
	[SerializeField]
	private GroundHole holeObject;

	private List<GroundHole> dugHoles = new List<GroundHole>();

	protected override void Start()
	{
		base.Start();
		ItemType = ItemsToHold.Shovel;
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
		OnPressDownItem += UseShovel;
		ConnectedActor.OnUseAnimatedAction += ExecuteShovelCommand;
	}

	private void UseShovel()
	{
		ConnectedActor.Animations.Dig();
	}

	private void ExecuteShovelCommand()
	{
		GridTile currentTile = ConnectedActor.TargetTile.CurrentTile;
		if (currentTile.IsFree)
		{
			GroundHole groundHole = Object.Instantiate(holeObject, ConnectedActor.TargetTile.CurrentTile.transform.position, Quaternion.identity);
			// Storing the hole on the tile lets later uses of any item find it through
			// currentTile.Hole.
			currentTile.Hole = groundHole;
			PoolableObject poolableObject = GameManager.Instance.DirtPool.RequestObject(groundHole.transform.position, Quaternion.Euler(-90f, 0f, 0f), null);
			GameManager.Instance.DirtPool.ReturnObject(poolableObject, 2f);
			// Every hole this shovel digs is recorded here and never removed.
			dugHoles.Add(groundHole);
		}
		else if (currentTile.HasHole)
		{
			GroundHole hole = currentTile.Hole;
			// A covered hole with a plant is left alone, so the plant's hole can't be reopened
			// under it.
			if (!hole.alreadyGrounded)
			{
				hole.GroundingHole();
			}
			else if (hole.ThisPlant == null)
			{
				hole.RemoveGrounding();
			}
			else
			{
				ConnectedActor.TargetTile.BlinkTargetTile();
			}
		}
		else
		{
			ConnectedActor.TargetTile.BlinkTargetTile();
		}
	}
}
