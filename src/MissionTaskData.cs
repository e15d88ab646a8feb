/// <summary>
/// Pairs a PlantData with the amount of it required, and is marked serializable.
/// </summary>
[System.Serializable]
public struct MissionTaskData
{
    public PlantData PlantData;
    public int AmountRequired;
}
