/// <summary>
/// 数据表 as read from a gamedatas JSON file: rows of string columns.
/// </summary>
[System.Serializable]
public class GameDatas
{
    public GameData[] Datas;
}
