/// <summary>
/// Index into Window_Game.m_GameRoots: the level layer below the pop layer.
/// </summary>
public enum GameRootType
{
    LevelBG,
    Pop,
}
