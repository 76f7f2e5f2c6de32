/// <summary>
/// Frame playback modes: Forward is 0 and PingPong is 1.
/// </summary>
public enum PlayFrameType
{
    Forward,
    PingPong,
}
