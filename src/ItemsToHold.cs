/// <summary>
/// Lists the six kinds of item that can be held, Shovel through Pickaxe.
/// </summary>
public enum ItemsToHold
{
    Shovel,
    Seeds,
    WateringCan,
    Fertilizer,
    Scissors,
    Pickaxe
}
