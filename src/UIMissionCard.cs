/*
 * Shows one mission task on a card: the plant thumbnail, a collected/total counter, and an overlay
 * with a check mark once the task is completed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIMissionCard : MonoBehaviour
{
    public Image ThumbnailImage;
    public TMP_Text CounterText;
    public GameObject Overlay;
    public GameObject Check;

    public void SetupCard(MissionTaskData taskData)
    {
        ThumbnailImage.sprite = taskData.PlantData.Thumbnail;
        SetCounter(0, taskData.AmountRequired);
    }

    public void SetCounter(int collectedAmount, int totalAmount)
    {
        // Renders for example 2/5; MissionTaskStatus clamps collected so it never passes the
        // total.
        CounterText.text = $"{collectedAmount}/{totalAmount}";
    }

    public void SetCompletedState(bool isCompleted)
    {
        Overlay.SetActive(isCompleted);
        Check.SetActive(isCompleted);
    }
}
