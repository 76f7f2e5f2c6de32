/*
 * Plays the ending screen. On open it blocks input with the shared loading background, types four
 * localized lines one after another, fades them out, reveals the ending object and fades the mask
 * away, and only then lets input through again. Clicking the ending object saves level 25 as the
 * current level and runs the current level's Success routine, which closes this window in its
 * callback. Sharing hides the clicked button, captures the screen and shares a frame later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Window_Ending : WindowBase
{
    // 公用字
    public Text[] m_txtEnd;
    // 遮罩
    public Image m_imgMask;
    // 结束物体
    public GameObject m_goEnding;

    public override void OnOpen()
    {
        base.OnOpen();

        // The loading background is made fully transparent but left catching raycasts, so clicks
        // are swallowed until the last callback turns this off.
        UIRoot.Instance.m_LoadingBG.raycastTarget = true;
        UIRoot.Instance.m_LoadingBG.color = new Color(1, 1, 1, 0);

        // 逐字显示公用字
        Sequence sq = DOTween.Sequence();
        // Each line takes 1 second, with a 1 s lead-in, 0.5 s gaps and a 2 s hold, so the fade
        // callback runs at 8.5 s. The text fades are started from the callback rather than
        // appended, so they overlap the 1 s mask fade, and input returns at about 9.5 s.
        sq.AppendInterval(1)
            .Append(m_txtEnd[0].DOText(LanguageManager.Instance.GetLanguage("426"), 1).SetEase(Ease.Linear))
            .AppendInterval(0.5f)
            .Append(m_txtEnd[1].DOText(LanguageManager.Instance.GetLanguage("427"), 1).SetEase(Ease.Linear))
            .AppendInterval(0.5f)
            .Append(m_txtEnd[2].DOText(LanguageManager.Instance.GetLanguage("428"), 1).SetEase(Ease.Linear))
            .AppendInterval(0.5f)
            .Append(m_txtEnd[3].DOText(LanguageManager.Instance.GetLanguage("429"), 1).SetEase(Ease.Linear))
            .AppendInterval(2)
            .AppendCallback(() =>
            {
                for (int i = 0; i < m_txtEnd.Length; i++)
                {
                    m_txtEnd[i].DOFade(0, 1);
                }
                m_goEnding.SetActive(true);
            })
            .Append(m_imgMask.DOFade(0, 1))
            .AppendCallback(() => { UIRoot.Instance.m_LoadingBG.raycastTarget = false; });
    }

    public void OnClickEnding()
    {
        // Reacts only when the selected object is the ending object itself.
        if (m_goEnding != EventSystem.current.currentSelectedGameObject) return;

        // 25 equals Window_Game.m_LevelMax.
        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow, 25.ToString());
        WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game).m_LevelNow.Success(1, 2, 0, () =>
        {
            WindowManager.Instance.CloseWindow(WindowName.Window_Ending, true);
        });
    }

    public void OnClickShare()
    {
        // The clicked button is hidden before the capture is taken.
        EventSystem.current.currentSelectedGameObject.SetActive(false);


        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        ScreenCapture.CaptureScreenshot("ScreenShot.jpg");
        // Unity writes the screenshot at the end of the frame, so sharing waits one frame for the
        // file.
        CoroutineManager.Instance.DelayFrame(() =>
        {
            MyUtility.Share();
        });
    }
}
