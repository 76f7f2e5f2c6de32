/// <summary>
/// 变身: two bag items used on each other become a third.
/// </summary>
[System.Serializable]
public class CombinationInfo
{
    public string m_ItemName1;
    public string m_ItemName2;
    public string m_ResultName;
}
