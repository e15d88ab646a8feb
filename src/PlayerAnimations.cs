/*
 * Forwards player state to an Animator. Movement speed goes in as a float, holding and watering as
 * bools, and dig, plant and water as one-shot triggers. Parameter names are hashed once into
 * static fields, so calls avoid string lookups.
 */
using UnityEngine;

public class PlayerAnimations : MonoBehaviour
{
    private static readonly int Speed = Animator.StringToHash("speed");
    private static readonly int IsHoldingSomething = Animator.StringToHash("isHoldingSomething");
    private static readonly int DigHash = Animator.StringToHash("Dig");
    private static readonly int Seed = Animator.StringToHash("PlantSeed");
    private static readonly int WateringPlant = Animator.StringToHash("WateringPlant");
    private static readonly int IsWatering = Animator.StringToHash("IsWatering");

    public PlayerActor Actor;
    [SerializeField] private Animator anim;
    private bool isHoldingItem;

    /// <summary>
    /// The input code passes the sum of the absolute axis values, so a full diagonal stick gives
    /// about 1.4, not 1.
    /// </summary>
    public void IdleRun(float value)
    {
        anim.SetFloat(Speed, value);
    }

    public void SetHoldingSomething(bool value)
    {
        anim.SetBool(IsHoldingSomething, value);
        isHoldingItem = value;
    }

    public void Dig()
    {
        anim.SetTrigger(DigHash);
    }

    public void PlantSeed()
    {
        anim.SetTrigger(Seed);
    }

    /// <summary>
    /// Fires the start trigger and sets IsWatering true; it stays true until StopWatering clears
    /// it.
    /// </summary>
    public void Water()
    {
        anim.SetTrigger(WateringPlant);
        anim.SetBool(IsWatering, true);
    }

    public void StopWatering()
    {
        anim.SetBool(IsWatering, false);
    }
}
