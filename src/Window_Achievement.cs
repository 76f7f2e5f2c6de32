using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就 shown large; Btn_CloseWindow closes it.
/// </summary>
public class Window_Achievement : WindowBase
{
    public Image m_AchievementImage;

    public void ShowAchievement(Sprite sprite)
    {
        m_AchievementImage.sprite = sprite;
    }
}
