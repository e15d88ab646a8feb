/*
 * Animation event receivers that lock or unlock the actor's inputs and fire OnUseAnimatedAction at
 * the point the animation applies the action.
 */
using UnityEngine;

public class PlayerAnimationEvents : MonoBehaviour
{
	[SerializeField]
	private PlayerActor Actor;

	public void LockInputs()
	{
		Actor.Inputs.lockInputs = true;
	}

	public void UnlockInputs()
	{
		Actor.Inputs.lockInputs = false;
	}

	public void UseAction()
	{
		Actor.OnUseAnimatedAction?.Invoke();
	}
}
