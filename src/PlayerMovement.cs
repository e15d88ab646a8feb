/*
 * Moves and turns the player's Rigidbody from the input component's values. Walking runs in
 * FixedUpdate, rotation eases toward a desired heading every Update, and a dash tweens the body
 * along a path that a linecast can shorten. Input, tile targeting and dashes all write
 * desiredRotation, but only Rotate applies it. LastWalkDirection mirrors the current facing, and
 * the target-tile component reads it to pick the tile ahead. isDashing blocks walking and new
 * dashes until the tween completes.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerMovement : MonoBehaviour
{
    public PlayerActor Actor;
    public Vector3 LastWalkDirection;
    public LayerMask DashMask;

    private Transform thisTransform;
    private Rigidbody body;
    private PlayerInputs inputs;
    private PlayerProperties properties;

    private bool isDashing;
    private Quaternion desiredRotation;

    private void Reset()
    {
        Actor = GetComponent<PlayerActor>();
    }

    private void Start()
    {
        thisTransform = transform;
        body = GetComponent<Rigidbody>();
        inputs = Actor.Inputs;
        properties = Actor.Properties;
        desiredRotation = thisTransform.rotation;
        LastWalkDirection = thisTransform.forward;
    }

    private void FixedUpdate()
    {
        Walk();
    }

    private void Update()
    {
        Rotate();
    }

    private void Walk()
    {
        if (Actor.Inputs.lockInputs) return;
        if (isDashing) return;

        // Inside FixedUpdate, Time.deltaTime returns the fixed step. With speed 4 and a 0.02 s
        // step, one step moves 0.08 units, and normalizing makes the speed independent of stick
        // tilt.
        var movement = inputs.MoveInputV3.normalized * (properties.MoveSpeed * Time.deltaTime);
        body.MovePosition(thisTransform.localPosition + movement);
    }

    private void Rotate()
    {
        // The threshold is compared with the squared magnitude, so 0.2 corresponds to a stick tilt
        // of about 0.45.
        if (!Actor.Inputs.lockInputs)
            if (inputs.MoveInput.sqrMagnitude >= properties.RotationInputThreshold)
            {
                desiredRotation = Quaternion.LookRotation(inputs.MoveInputV3, Vector3.up);
            }


        // Lerp with factor times deltaTime gives exponential easing: at factor 10 and 60 fps, each
        // frame closes about a sixth of the remaining angle.
        transform.rotation = Quaternion.Lerp(transform.rotation,
            desiredRotation,
            properties.RotationLerpFactor * Time.deltaTime);
        LastWalkDirection = thisTransform.forward;
    }

    /// <summary>
    /// Only the goal heading is set here; Rotate turns the body over the following frames.
    /// </summary>
    public void TurnPlayerToCurrentTile()
    {
        Vector3 pos = Actor.TargetTile.CurrentTile.transform.position - transform.position;
        desiredRotation = Quaternion.LookRotation(pos, Vector3.up);
    }

    private void OnEnable()
    {
        Actor.Inputs.OnDashInput += OnDashInput;
    }

    private void OnDisable()
    {
        Actor.Inputs.OnDashInput -= OnDashInput;
    }

    private void OnDashInput()
    {
        if (isDashing) return;
        if (inputs.MoveInput.sqrMagnitude < properties.DashInputThreshold) return;

        var startPos = thisTransform.localPosition;
        var dashDirection = new Vector3(inputs.MoveInput.x, 0, inputs.MoveInput.y).normalized;

        var targetPos = startPos + dashDirection * properties.DashDistance;

        // The cast starts a quarter unit behind the player, so a collider touching the start point
        // is still crossed, and a hit shortens the dash to the hit point.
        if (Physics.Linecast(startPos + dashDirection * -0.25f, targetPos, out var hit, DashMask))
        {
            targetPos = hit.point;
        }

        isDashing = true;
        desiredRotation = Quaternion.LookRotation(targetPos - startPos, Vector3.up);
        // Over DashTime seconds, smoothstep progress from 0 to 1 maps onto the start-to-target
        // segment, and the completion callback clears isDashing.
        Tween.TweenFloat01(properties.DashTime, TweenType.SmoothStep, percentage =>
            {
                body.MovePosition(Vector3.Lerp(startPos, targetPos, percentage));
            }, false)
            .OnTweenCompleted += () => { isDashing = false; };
    }
}
