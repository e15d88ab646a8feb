/*
 * Hub linking a player's components and properties. Its actions are filled by held items and
 * invoked by animation events when an animated use occurs.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerActor : MonoBehaviour
{
	[Header("References")]
	public PlayerInputs Inputs;
	public PlayerMovement Movement;
	public PlayerInventory Inventory;
	public PlayerInteraction Interaction;
	public PlayerTargetTile TargetTile;
	public PlayerAnimations Animations;
	public Transform TargetTilePoint;
	[Header("Properties")]
	public PlayerProperties Properties;
	public int InputId;
	public UnityAction OnUseAnimatedAction;
	public UnityAction OnReleaseAnimatedAction;
}
