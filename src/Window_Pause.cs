/*
 * Freezes game time and shows a banner ad while open. On close it hides the banner and restores
 * time only when none of the hint, setting, achievement, CW or store windows is still active, so
 * time stays frozen while any of them remains.
 */
using UnityEngine;

/// <summary>
/// 暂停
/// </summary>
public class Window_Pause : WindowBase
{
    public override void OnOpen()
    {
        base.OnOpen();
        Time.timeScale = 0;
        AdManager.Instance.ShowBannerMed();
    }

    public override void OnClose()
    {
        base.OnClose();
        AdManager.Instance.HideBannerMed();
        // Each check needs the window found and active in the hierarchy; the first that passes
        // returns early, leaving timeScale at 0.
        var hintWindow = WindowManager.Instance.GetWindow<Window_Hint>(WindowName.Window_Hint);
        if (hintWindow != null && hintWindow.gameObject.activeInHierarchy)
        {
            return;
        }
        var settingWindow = WindowManager.Instance.GetWindow<Window_Setting>(WindowName.Window_Setting);
        if (settingWindow != null && settingWindow.gameObject.activeInHierarchy)
        {
            return;
        }
        var achievementWindow = WindowManager.Instance.GetWindow<Window_Achievement>(WindowName.Window_Achievement);
        if (achievementWindow != null && achievementWindow.gameObject.activeInHierarchy)
        {
            return;
        }
        var cwWindow = WindowManager.Instance.GetWindow<Window_CW>(WindowName.Window_CW);
        if (cwWindow != null && cwWindow.gameObject.activeInHierarchy)
        {
            return;
        }
        var storeWindow = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
        if (storeWindow != null && storeWindow.gameObject.activeInHierarchy)
        {
            return;
        }
        Time.timeScale = 1;
    }

}
