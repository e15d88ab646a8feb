/*
 * Tracks runtime progress on one mission task. It copies the target plant and the required amount
 * from task data, and pushes every progress change to its mission card.
 */
using UnityEngine;

public class MissionTaskStatus
{
    public PlantData PlantData;
    public int AmountRequired;
    public bool TaskCompleted;
    /// <summary>
    /// This must be assigned before AmountPlanted is set, because the constructor leaves it null.
    /// </summary>
    public UIMissionCard UICard;

    private int amountPlanted;

    public int AmountPlanted
    {
        get => amountPlanted;

        set
        {
            // The value is clamped so it never passes the requirement: with 3 required, setting 5
            // stores 3 and shows 3/3.
            amountPlanted = Mathf.Min(value, AmountRequired);
            UICard.SetCounter(amountPlanted, AmountRequired);

            // Completion latches, because nothing here resets TaskCompleted or the card's
            // completed state.
            if (amountPlanted != AmountRequired)
            {
                return;
            }

            UICard.SetCompletedState(true);
            TaskCompleted = true;
        }
    }

    public MissionTaskStatus(MissionTaskData data)
    {
        PlantData = data.PlantData;
        AmountRequired = data.AmountRequired;
    }
}
