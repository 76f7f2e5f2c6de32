/// <summary>
/// Item kinds: Normal is 0, BagPop is 1 and cup is 2.
/// </summary>
public enum ItemType
{
    Normal,
    BagPop,
    cup,
}
