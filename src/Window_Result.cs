/*
 * Shows the end-of-level panel: a fail or success layout, an animation object and one of three
 * prebuilt text animations, plus a sound and an optional next-level button. Init must run before
 * ShowResult, since it builds the text sequences from m_SampleText and then destroys it. Time
 * freezes while the panel is open; the buttons act through Window_Game, then close this window.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Result : WindowBase
{
    public Image[] m_SpecialBanners;

    public Text m_SampleText;
    public RectTransform m_TextRoot;

    public GameObject[] m_AnimGos;

    public GameObject[] m_FailSuccessGos;

    public GameObject m_NextGo;

    //panelType 0 Fail 1 Success    
    private SoundName[] m_MusicName = new SoundName[] { SoundName.effect_failed
        , SoundName.effect_success
    };

    private Sequence[] m_TextTweeners;
    Window_Game m_WindowGame;

    public override void Init()
    {
        base.Init();
        m_WindowGame = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);

        // Index 0 is the failure text, 1 and 2 success texts; textType indexes in this order.
        var texts = new string[] { LanguageManager.Instance.GetLanguage(LanguageID.GameFailed1), LanguageManager.Instance.GetLanguage(LanguageID.GameSuccess), LanguageManager.Instance.GetLanguage(LanguageID.GameSuccess1) };
        m_TextTweeners = new Sequence[texts.Length];

        for (int i = 0; i < texts.Length; i++)
        {
            m_TextTweeners[i] = CreateTxtSequence(texts[i]);
        }

        Destroy(m_SampleText.gameObject);
    }

    public override void OnOpen()
    {
        for (int i = 0; i < m_SpecialBanners.Length; i++)
        {
            m_SpecialBanners[i].enabled = false;
        }
        // The text sequences still play at timeScale 0 because they run on unscaled time.
        Time.timeScale = 0;
        UIRoot.Instance.m_LoadingBG.raycastTarget = false;
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
        Time.timeScale = 1;
        AdManager.Instance.HideBannerMed();
    }

    /// <summary>
    /// panelType, animType and textType must be valid indexes into their arrays. All objects and
    /// sequences are reset first so only the chosen ones show; the next button hides once
    /// m_LevelIndex reaches m_LevelMax.
    /// </summary>
    public void ShowResult(int panelType, int animType, int textType)
    {
        m_WindowGame.CloseLevelNow();

        SoundManager.Instance.StopEffect();


        for (int i = 0; i < m_FailSuccessGos.Length; i++)
        {
            m_FailSuccessGos[i].SetActive(false);
        }

        for (int i = 0; i < m_AnimGos.Length; i++)
        {
            m_AnimGos[i].SetActive(false);
        }

        for (int i = 0; i < m_TextTweeners.Length; i++)
        {
            // Returns each letter to its starting offset so no earlier result is left
            // mid-animation.
            m_TextTweeners[i].Rewind(true);
        }

        SoundManager.Instance.PlayEffect(m_MusicName[panelType]);

        m_FailSuccessGos[panelType].SetActive(true);
        m_AnimGos[animType].SetActive(true);

        m_TextTweeners[textType].Restart();


        if (m_WindowGame.m_LevelIndex >= m_WindowGame.m_LevelMax)
        {
            m_NextGo.SetActive(false);
        }
        else
        {
            m_NextGo.SetActive(true);
        }

        if (animType == 1)
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_hit2);
        }


        AdManager.Instance.ShowBannerMed();
    }

    public void ShowSpecial(int type)
    {
        if (!AppConst.ShowSpecialBanner)
        {
            return;
        }

        m_SpecialBanners[type].enabled = true;

        AdManager.Instance.HideBannerMed();
    }

    public void Btn_Share()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        MyUtility.Share();
    }

    public void Btn_Next()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        m_WindowGame.OpenLevel(m_WindowGame.m_LevelIndex + 1);

        // OnClose also restores timeScale and hides the banner.
        OnClose();
    }


    public void Btn_GetHint()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        AdManager.Instance.HideBannerMed();

        WindowManager.Instance.OpenWindow<Window_Hint>(WindowName.Window_Hint);
    }

    public void Btn_Other()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        m_WindowGame.BackMain();

        OnClose();
    }

    public void Btn_Restart()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        m_WindowGame.OpenLevel(m_WindowGame.m_LevelIndex);

        OnClose();
    }


    public void Btn_DontHomework()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        Application.OpenURL(AppConst.DontHomework);
    }

    /// <summary>
    /// Each character drops in from 500 units above, laid left to right by summed preferred widths.
    /// With T = AppConst.ResultTweenerTime and 10 characters, each drop lasts T / 10 * 2.5 = 0.25T,
    /// letters start 0.125T apart, and all settle at 1.375T.
    /// </summary>
    private Sequence CreateTxtSequence(string txt)
    {
        // Unscaled updates are needed at timeScale 0; auto-kill off keeps it for Rewind and
        // Restart.
        Sequence seq = DOTween.Sequence().SetUpdate(true).SetAutoKill(false).Pause();
        RectTransform rect = Instantiate(m_TextRoot).GetComponent<RectTransform>();

        rect.SetParent(this.transform, false);

        m_SampleText.text = txt;
        rect.sizeDelta = new Vector2(m_SampleText.preferredWidth, m_SampleText.preferredHeight);


        float curWidth = 0f;
        float time = AppConst.ResultTweenerTime / txt.Length * 2.5f;

        for (int i = 0; i < txt.Length; i++)
        {
            Text curText = GameObject.Instantiate(m_SampleText).GetComponent<Text>();
            curText.text = txt[i].ToString();

            curText.rectTransform.SetParent(rect, false);
            curText.rectTransform.sizeDelta = new Vector2(curText.preferredWidth, curText.preferredHeight);

            curText.rectTransform.anchoredPosition = new Vector2(curWidth, 0);
            curWidth += curText.preferredWidth;

            seq.Insert(i * time * 0.5f, curText.rectTransform.DOAnchorPosY(500, time).From().SetEase(Ease.OutBack));
        }

        return seq;
    }
}
