using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 确认框 before a locked hint: watch an ad, or write a review. Only OK unlocks; closing does not.
/// </summary>
public class Window_CW : WindowBase
{
    public Text m_ContentText;

    private bool m_IsWatchAD;
    private Action m_CallBack;

    public void ShowWatchAD(string keyName, Action callBack)
    {
        Show(LanguageID.TxtWatchAD, true, callBack);
    }

    public void ShowAppraise(string keyName, Action callBack)
    {
        Show(LanguageID.TxtAppraise, false, callBack);
    }

    private void Show(LanguageID content, bool isWatchAD, Action callBack)
    {
        m_ContentText.text = LanguageManager.Instance.GetLanguage(content);
        m_IsWatchAD = isWatchAD;
        m_CallBack = callBack;
    }

    public void Btn_OK()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        OnClose();

        Action callBack = m_CallBack;
        if (m_IsWatchAD)
        {
            AdManager.Instance.ShowRewardAd(() =>
            {
                GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyTipAD, true.ToString());
                callBack();
            });
        }
        else
        {
            Application.OpenURL(AppConst.LikeUrl);
            GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyAppraise, true.ToString());
            callBack();
        }
    }
}
