/// <summary>
/// Data file identifiers, where Items is the only member, with value 0.
/// </summary>
public enum DataFile
{
    Items
}
