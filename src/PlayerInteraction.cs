/*
 * Routes interact press and release to the item the player is holding, by invoking that item's own
 * press-down and press-up callbacks. Input subscriptions follow the component's enabled state. The
 * inventory is cached from the actor in Start. A press also turns the player toward the targeted
 * tile.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerInteraction : MonoBehaviour
{
    public PlayerActor Actor;
    private PlayerInventory inventory;

    private void Reset()
    {
        Actor = GetComponent<PlayerActor>();
    }

    private void Start()
    {
        inventory = Actor.Inventory;
    }

    private void OnEnable()
    {
        Actor.Inputs.OnInteractInputDown += InteractionStart;
        Actor.Inputs.OnInteractInputUp += InteractionEnd;
    }

    private void OnDisable()
    {
        Actor.Inputs.OnInteractInputDown -= InteractionStart;
        Actor.Inputs.OnInteractInputUp -= InteractionEnd;
    }

    private void InteractionStart()
    {
        // With empty hands nothing happens; the turn toward the tile only goes with a held item's
        // press.
        if (inventory.HoldingItem != null)
        {
            inventory.HoldingItem.OnPressDownItem?.Invoke();
            Actor.Movement.TurnPlayerToCurrentTile();
        }
    }

    private void InteractionEnd()
    {
        if (inventory.HoldingItem != null)
        {
            inventory.HoldingItem.OnPressUpItem?.Invoke();
        }
    }


    /// <summary>
    /// Assigns HoldingItem and has the item subscribe its events, without touching isHoldingItem,
    /// which TryGrab uses to choose between picking up and dropping.
    /// </summary>
    public void ConnectItem(InteractableItem interactable)
    {
        Debug.Log($"holding {interactable.ItemType}");
        inventory.HoldingItem = interactable;
        inventory.HoldingItem.SubscribeAvailableEvents();
    }
}
