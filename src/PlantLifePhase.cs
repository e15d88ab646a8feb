/// <summary>
/// Names four plant life phases in order, Seed through Done, valued 0 to 3.
/// </summary>
public enum PlantLifePhase
{
    Seed,   
    Sprout, 
    Growing,
    Done
}
