/// <summary>
/// Rooms of a level, compared with LevelBase.m_RoomIndex (rooms 0..3).
/// </summary>
public static class RoomWindow
{
    public static class ERoom
    {
        public const int B = 1;
    }
}
