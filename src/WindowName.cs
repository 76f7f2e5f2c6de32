/// <summary>
/// Window identifiers numbered from 1, so Window_Ending is 11 and no member is 0.
/// </summary>
public enum WindowName
{
    Window_Game = 1,
    Window_Setting,
    Window_Store,
    Window_Result,
    Window_CW,
    Window_Bag,
    Window_Hint,
    Window_Achievement,
    Window_Pause,
    Window_Level000,
    Window_Ending,
}
