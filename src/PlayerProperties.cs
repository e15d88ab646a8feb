/*
 * Tunable asset for the player's walking speed, rotation responsiveness and dash size, read by the
 * movement component.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Yarrrdmen/Character Properties")]
public class PlayerProperties : ScriptableObject
{
    [Header("Walk")] public float MoveSpeed = 4;

    /// <summary>
    /// Both input thresholds are compared against the squared stick magnitude.
    /// </summary>
    [Header("Rotation")] public float RotationInputThreshold = 0.2f;
    public float RotationLerpFactor = 10;

    [Header("Dash")] public float DashInputThreshold = 0.2f;
    public float DashDistance = 5;
    public float DashTime = 0.6f;
}
