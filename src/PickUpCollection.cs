/// <summary>
/// Names two pick-up ids as int constants taken from IdPickUp.
/// </summary>
public static class PickUpCollection
{
    public const int FLAME = (int)IdPickUp.FEVER_1;
    public const int PIRATE = (int)IdPickUp.FEVER_2;
}
