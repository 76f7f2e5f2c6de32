/// <summary>
/// Three outcomes for frame playback: None, Disable and Destroy, valued 0 to 2.
/// </summary>
public enum PlayFrameEndType
{
    None,
    Disable,
    Destroy,
}
