using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the scene's MissionTaskSet into cards and counts grown plants toward them until every task
/// is completed or the time limit runs out.
/// </summary>
public class MissionManager : MonoBehaviour
{
	public static MissionManager Instance;

	[SerializeField]
	private MissionTaskSet taskSet;
	[SerializeField]
	private UIMissionCard cardPrefab;
	[SerializeField]
	private Transform cardsParent;

	public List<MissionTaskStatus> TaskStatuses = new List<MissionTaskStatus>();
	public float TimeLeft;
	public bool MissionEnded;

	private void Awake()
	{
		// Each mission scene has its own manager, so this one is not kept across scene loads.
		Instance = this;
	}

	private void Start()
	{
		TimeLeft = taskSet.MissionTimeLimitInSeconds;
		foreach (MissionTaskData task in taskSet.Tasks)
		{
			UIMissionCard card = Object.Instantiate(cardPrefab, cardsParent.position, Quaternion.identity, cardsParent);
			card.SetupCard(task);
			TaskStatuses.Add(new MissionTaskStatus(task) { UICard = card });
		}
	}

	private void Update()
	{
		if (MissionEnded)
		{
			return;
		}
		TimeLeft -= Time.deltaTime;
		if (TimeLeft <= 0f)
		{
			TimeLeft = 0f;
			EndMission("mission failed: time is up");
		}
	}

	/// <summary>
	/// Counts the plant toward the first unfinished task of its PlantData.
	/// </summary>
	public void OnPlantGrown(PlantData plantData)
	{
		if (MissionEnded)
		{
			return;
		}
		MissionTaskStatus status = TaskStatuses.Find(task => task.PlantData == plantData && !task.TaskCompleted);
		if (status == null)
		{
			return;
		}
		status.AmountPlanted++;
		if (TaskStatuses.TrueForAll(task => task.TaskCompleted))
		{
			EndMission("mission completed");
		}
	}

	private void EndMission(string result)
	{
		MissionEnded = true;
		Debug.Log(result);
	}
}
