/*
 * Base for windows with a depth and a name, whose close button plays a click and calls OnClose.
 */
using UnityEngine;

/// <summary>
/// 窗口基类
/// </summary>
public class WindowBase : GameBase
{
    public Depth m_Depth;
    public WindowName m_WindowName;

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public virtual void Btn_CloseWindow()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        OnClose();
    }
}
