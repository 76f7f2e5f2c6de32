/// <summary>
/// Asset bundle categories, listed in lowercase exactly as declared.
/// </summary>
public enum AssetBundleNames
{
    gamedatas,
    textures,
    prefabs,
    sounds,
    others,
}
