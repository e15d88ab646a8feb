/*
 * Grabs and drops items on the tile the player targets, toggled by the grab input. With empty
 * hands it takes the tile's interactable, parents it to the hold spot and clears the tile. While
 * holding, it puts the item back only on a tile with neither a hole nor an item. isHoldingItem,
 * HoldingItem and the animator's holding flag change together.
 */
using UnityEngine;

public class PlayerInventory : MonoBehaviour
{
    public PlayerActor Actor;
    [HideInInspector] public bool isHoldingItem;
    [SerializeField] private Transform holdingItemSpot;
    public InteractableItem HoldingItem;
    private Transform targetTilePoint;

    private void Reset()
    {
        Actor = GetComponent<PlayerActor>();
    }

    private void Start()
    {
        targetTilePoint = Actor.TargetTilePoint;
    }

    private void OnEnable()
    {
        Actor.Inputs.OnGrabInput += TryGrab;
    }

    private void OnDisable()
    {
        Actor.Inputs.OnGrabInput -= TryGrab;
    }

    private void TryGrab()
    {
        var gridTile = Actor.TargetTile.CurrentTile;

        if (!isHoldingItem)
        {
            var interactableItem = gridTile.Interactable;

            if (interactableItem != null)
            {
                isHoldingItem = true;
                // The item is attached first, then its position, parent and facing are snapped to
                // the hold spot so it moves with the player.
                interactableItem.Attatch(Actor);
                interactableItem.transform.position = holdingItemSpot.position;
                interactableItem.transform.parent = holdingItemSpot;
                interactableItem.transform.forward = holdingItemSpot.forward;
                HoldingItem = interactableItem;
                // Clearing the tile's reference makes that tile free for a later drop.
                gridTile.Interactable = null;
                Actor.Animations.SetHoldingSomething(true);
                Actor.Movement.TurnPlayerToCurrentTile();
            }
        }
        else if (gridTile.IsFree)
        {
            HoldingItem.transform.parent = null;
            HoldingItem.transform.position = gridTile.transform.position;
            // A dropped item lands at the tile's position with default rotation, so its held
            // orientation is discarded.
            HoldingItem.transform.rotation = Quaternion.identity;
            gridTile.Interactable = HoldingItem;
            // This is the counterpart to the item's event setup while held, and it runs before
            // HoldingItem is cleared because it needs that reference.
            HoldingItem.RemoveEvents();
            HoldingItem = null;
            isHoldingItem = false;
            Actor.Animations.SetHoldingSomething(false);
        }
    }
}
