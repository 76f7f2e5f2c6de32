/// <summary>
/// Three depth levels: Down is 0, Mid is 1 and Top is 2.
/// </summary>
public enum Depth
{
    Down,
    Mid,
    Top,
}
