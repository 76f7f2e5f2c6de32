/// <summary>
/// Product keys; Window_Store passes these member names as strings to IAPManager.
/// </summary>
public enum ProductName
{
    dohomework_getallhints,
    dohomework_removead
}
