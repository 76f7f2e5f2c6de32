/// <summary>
/// 变身: one entry of a level's m_Combinations, held by the level's scene.
/// </summary>
[System.Serializable]
public class CombinationInfo
{
}
