/*
 * Polls one player's Rewired input each frame, chosen by the actor's InputId, and turns it into
 * movement vectors and button callbacks. MoveInput keeps the stick plane, and MoveInputV3 maps it
 * onto the ground x and z axes for movement code. Grab, interact and dash presses are raised as
 * UnityActions, which the other player components subscribe to in OnEnable. While lockInputs is
 * set, only the interact release is still polled.
 */
using Rewired;
using UnityEngine;
using UnityEngine.Events;

public class PlayerInputs : MonoBehaviour
{
    /// <summary>
    /// These action names must match the actions defined in the input configuration.
    /// </summary>
    private const string MoveHorAxisActionName = "MoveHor";
    private const string MoveVerAxisActionName = "MoveVer";
    private const string GrabActionName = "Grab";
    private const string InteractActionName = "Interact";
    private const string DashActionName = "Dash";

    public PlayerActor Actor;
    public bool lockInputs;
    [HideInInspector] public Vector2 MoveInput;
    [HideInInspector] public Vector3 MoveInputV3;
    private Player inputSource;
    public UnityAction OnDashInput;
    public UnityAction OnGrabInput;
    public UnityAction OnInteractInputDown;
    public UnityAction OnInteractInputUp;

    /// <summary>
    /// Reset runs in the editor when the component is added or reset, and it prefills Actor from
    /// the same GameObject.
    /// </summary>
    private void Reset()
    {
        Actor = GetComponent<PlayerActor>();
    }

    private void Awake()
    {
        inputSource = ReInput.players.GetPlayer(Actor.InputId);
        MoveInput = Vector2.zero;
        MoveInputV3 = Vector3.zero;
    }

    private void Update()
    {
        // Release is checked before the lock, so an interaction already held down can still end
        // after inputs become locked.
        CheckInteractUpInput();

        // While locked, MoveInput and MoveInputV3 keep their last values instead of being zeroed.
        if (lockInputs) return;

        CheckMoveInput();
        CheckGrabInput();
        CheckInteractInput();
        CheckDashInput();
    }

    private void CheckMoveInput()
    {
        MoveInput = inputSource.GetAxis2D(MoveHorAxisActionName, MoveVerAxisActionName);
        MoveInputV3.x = MoveInput.x;
        MoveInputV3.z = MoveInput.y;
        // Speed is |x|+|y|: for example, (0.6, -0.8) gives 1.4, so diagonals read higher than
        // straight moves of the same length.
        Actor.Animations.IdleRun(Mathf.Abs(MoveInput.x) + Mathf.Abs(MoveInput.y));
    }

    private void CheckDashInput()
    {
        if (inputSource.GetButtonDown(DashActionName)) OnDashInput?.Invoke();
    }

    private void CheckInteractInput()
    {
        if (inputSource.GetButtonDown(InteractActionName)) OnInteractInputDown?.Invoke();
    }

    private void CheckInteractUpInput()
    {
        if (inputSource.GetButtonUp(InteractActionName)) OnInteractInputUp?.Invoke();
    }

    private void CheckGrabInput()
    {
        if (inputSource.GetButtonDown(GrabActionName)) OnGrabInput?.Invoke();
    }
}
