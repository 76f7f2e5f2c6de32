/// <summary>
/// One row of a GameDatas table; column 0 is the key.
/// </summary>
[System.Serializable]
public class GameData
{
    public string[] Data;
}
