/*
 * Base for items placed on the grid and picked up by players. On Start it registers with each
 * GridTile within 0.05 units on layerMask and shows its standing model. Attatch links an actor,
 * hands the item over via GameManager and shows the holding model. Subclasses add handlers to
 * SubscribeEvent, fired by SubscribeAvailableEvents.
 */
using UnityEngine;
using UnityEngine.Events;

public class InteractableItem : MonoBehaviour
{
	[HideInInspector]
	public ItemsToHold ItemType;
	[HideInInspector]
	public PlayerActor ConnectedActor;

	[SerializeField]
	private GameObject holdingModel;
	[SerializeField]
	private GameObject standingModel;
	[Space]
	[SerializeField]
	private LayerMask layerMask;

	public UnityAction OnPressDownItem;
	public UnityAction OnPressUpItem;
	public UnityAction SubscribeEvent;

	public void Attatch(PlayerActor actor)
	{
		ConnectedActor = actor;
		GameManager.Instance.Grab(actor, this);
		SetHoldingModel();
	}

	private void SetStandingModel()
	{
		holdingModel.SetActive(false);
		standingModel.SetActive(true);
	}

	private void SetHoldingModel()
	{
		holdingModel.SetActive(true);
		standingModel.SetActive(false);
	}

	public void RemoveEvents()
	{
		OnPressDownItem = null;
		OnPressUpItem = null;
		// Clears every handler on the actor's action, not only this item's, and needs
		// ConnectedActor to be set.
		ConnectedActor.OnUseAnimatedAction = null;
		SetStandingModel();
	}

	public void SubscribeAvailableEvents()
	{
		SubscribeEvent?.Invoke();
	}

	protected virtual void Start()
	{
		// The 0.05 radius matches the red gizmo sphere drawn in OnDrawGizmos.
		foreach (Collider tileCollider in Physics.OverlapSphere(transform.position, 0.05f, layerMask))
		{
			GridTile tile = tileCollider.GetComponent<GridTile>();
			if (tile != null)
			{
				tile.Interactable = this;
			}
		}
		SetStandingModel();
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, 0.05f);
	}
}
