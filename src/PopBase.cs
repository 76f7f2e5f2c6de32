//弹窗基类
public class PopBase : GameBase
{
    /// <summary>
    /// Name of the popup that Btn_Open asks the game window to open.
    /// </summary>
    public string m_PopName;
    protected Window_Game m_WindowGame;
    protected Window_Bag m_WindowBag;

    #region 初始化
    public override void Init()
    {
        m_WindowGame = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);
        // The bag window is fetched here rather than opened; LevelBase.Init is the code that opens
        // it.
        m_WindowBag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        base.Init();
    }
    #endregion 初始化

    #region 通用化
    public void Btn_Open()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        m_WindowGame.OpenPop<PopBase>(m_PopName);
    }
    #endregion 通用化
}
