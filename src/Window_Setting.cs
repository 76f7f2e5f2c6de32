/*
 * Settings window that freezes game time while open and toggles shake, music and sound effects,
 * all stored in GameDataManager's global file. Opening reads each stored value to decide which
 * off-marker images to show, sets Time.timeScale to 0, and shows m_GameShowGo only when
 * Window_Game has a current level. Closing sets timeScale back to 1. Home and restart act through
 * the Window_Game fetched in Init, so Init must run before OnOpen or any button handler. Language
 * and share clicks are passed on to LanguageManager and UIRoot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Setting : WindowBase
{
    public GameObject m_GameShowGo;
    /// <summary>
    /// Off markers by index: 0 for shake, 1 for music, 2 for sound effects; an enabled image means
    /// that option is off.
    /// </summary>
    public Image[] m_Close;

    private Window_Game m_WindowGame;

    public override void Init()
    {
        base.Init();
        m_WindowGame = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // Shake defaults to true.ToString() when nothing is stored, so a fresh install leaves
        // marker 0 hidden.
        m_Close[0].enabled = !GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyShake, true.ToString()).ToBool();
        // Volumes default to "1" and only an exact 0 shows the marker, so a stored 0.5 counts as
        // on here.
        m_Close[1].enabled = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundBGM, "1").ToFloat() == 0;
        m_Close[2].enabled = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundEffect, "1").ToFloat() == 0;

        // Time-scaled updates stay frozen until OnClose restores a scale of 1.
        Time.timeScale = 0;
        if (m_WindowGame.m_LevelNow == null)
        {
            m_GameShowGo.SetActive(false);
        }
        else
        {
            m_GameShowGo.SetActive(true);
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        Time.timeScale = 1;
    }

    public void Btn_Home()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        // Home and restart both call OnClose, so timeScale returns to 1 before play resumes.
        m_WindowGame.BackMain();
        OnClose();
    }
    public void Btn_Restart()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        m_WindowGame.OpenLevel(m_WindowGame.m_LevelIndex);
        OnClose();
    }

    public void Btn_Shake()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        // Flips the stored flag: a stored true is replaced by false and the off marker is shown,
        // and the reverse for false.
        if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyShake, true.ToString()).ToBool())
        {
            GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyShake, false.ToString());
            m_Close[0].enabled = true;
        }
        else
        {
            GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyShake, true.ToString());
            m_Close[0].enabled = false;
        }
        MyUtility.Shake(1);
    }

    public void Btn_SoundBGM()
    {
        // The stored value is compared with exactly 1, so any other value, such as 0.5, is treated
        // as off and this click sets volume 1.
        if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundBGM, "1").ToFloat() == 1)
        {
            SoundManager.Instance.SetVolumeBGM(0);
            m_Close[1].enabled = true;
        }
        else
        {
            SoundManager.Instance.SetVolumeBGM(1);
            m_Close[1].enabled = false;
        }
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
    }

    public void Btn_SoundEffect()
    {
        // Same exact-1 test as music: a stored 0.3 counts as off, and the click raises it to 1.
        if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundEffect, "1").ToFloat() == 1)
        {
            SoundManager.Instance.SetVolumeEffect(0);
            m_Close[2].enabled = true;
        }
        else
        {
            SoundManager.Instance.SetVolumeEffect(1);
            m_Close[2].enabled = false;
        }
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
    }

    public void Btn_Language()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        LanguageManager.Instance.ChangeLanguage();
        // Other windows rewrite their texts when they open next.
        RefreshLanguage();
    }

    public void Btn_Share()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        // The window is inactive while the capture runs and is reactivated in the callback, just
        // before the share begins.
        gameObject.SetActive(false);
        UIRoot.Instance.CaptureShare(() =>
        {
            gameObject.SetActive(true);
            MyUtility.Share();
        });
    }
}
