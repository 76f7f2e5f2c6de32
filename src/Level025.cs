/*
 * Runs a level in which timed chat bubbles show first, and only then are the TV and the address
 * made clickable. Finding the address sets m_bSuccess, which stops TimeFinish from failing the
 * level during the long closing sequence. That sequence ends in LevelEnd, which fades the shared
 * loading background to black and opens the ending window. OnClose resets that background, so the
 * fades from LevelEnd or OnClickTV do not stay after the level closes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level025 : LevelBase
{
    public Image m_imgTV;
    public Image m_imgAddress;
    public GameObject m_goRoleWatchTV;
    public GameObject m_goRoleSleep;
    public GameObject m_goRolePhone;
    public GameObject m_goPhone;
    public RectTransform m_rtRoleRun;
    public RectTransform m_rtRoleScared;
    public RectTransform m_rtMagicDoor;
    public RectTransform[] m_rtChats;

    bool m_bSuccess;
    bool m_bFound;

    public override void OnOpen()
    {
        base.OnOpen();
        SoundManager.Instance.PlayEffect(SoundName.effect_mmsh);

        // The two chats take 0.25 + 2 + 0.25 + 0.5 + 0.25 + 2 + 0.25 = 5.5 s. Before then neither
        // target accepts clicks.
        DOTween.Sequence()
            .Append(this.m_rtChats[0].DOScale(Vector3.one, 0.25f))
            .AppendInterval(2)
            .Append(this.m_rtChats[0].DOScale(Vector3.zero, 0.25f))
            .AppendInterval(0.5f)
            .Append(this.m_rtChats[1].DOScale(Vector3.one, 0.25f))
            .AppendInterval(2)
            .Append(this.m_rtChats[1].DOScale(Vector3.zero, 0.25f))
            .AppendCallback(() =>
            {
                m_imgTV.raycastTarget = true;
                m_imgAddress.raycastTarget = true;
            });
    }

    public override void TimeFinish()
    {
        // After the address is found, the timer running out does nothing, because the closing
        // chats and the run take about 11.5 s.
        if (!m_bSuccess)
            base.TimeFinish();
    }

    void LevelEnd()
    {
        // The background fades to opaque black over 1 s, and the ending window opens only when the
        // fade completes.
        UIRoot.Instance.m_LoadingBG.DOColor(new Color(0, 0, 0, 1), 1).OnComplete(() =>
        {
            WindowManager.Instance.OpenWindow<Window_Ending>(WindowName.Window_Ending);
        });
    }

    /// <summary>
    /// 找到地址
    /// </summary>
    public void SetL25Address()
    {
        // The flag is set before anything else, so a timer that runs out during the sequence below
        // is ignored.
        m_bSuccess = true;
        // Input stays blocked from here on, since nothing in this sequence turns it back on.
        UIRoot.Instance.m_LoadingBG.raycastTarget = true;
        SoundManager.Instance.PlayEffect(SoundName.effect_hmsh);
        m_goRoleWatchTV.SetActive(false);
        m_goRolePhone.SetActive(true);
        DOTween.Sequence()
            .Append(this.m_rtChats[2].DOScale(Vector3.one, 0.25f))
            .AppendInterval(2)
            .Append(this.m_rtChats[2].DOScale(Vector3.zero, 0.25f))
            .AppendInterval(1)
            .Append(this.m_rtChats[3].DOScale(Vector3.one, 0.25f))
            .AppendInterval(2)
            .Append(this.m_rtChats[3].DOScale(Vector3.zero, 0.25f))
            .AppendInterval(1)
            .Append(this.m_rtChats[4].DOScale(Vector3.one, 0.25f))
            .AppendInterval(2)
            .Append(this.m_rtChats[4].DOScale(Vector3.zero, 0.25f))
            .AppendCallback(() =>
            {
                m_goPhone.SetActive(true);
                m_goRolePhone.SetActive(false);
                m_rtRoleRun.gameObject.SetActive(true);

                GetAchieve(0);
            })
            .AppendInterval(1)
            .Append(this.m_rtRoleRun.DOAnchorPosX(-200, 1))
            .AppendCallback(LevelEnd);
    }

    public void OnClickTV()
    {
        Failed(0, 0, 4);

        m_WindowGame.MoveLevelPanel(1);
        // The background dims to half-black over 2 s, and the sleep state and the second panel
        // move wait for that fade.
        UIRoot.Instance.m_LoadingBG.DOColor(new Color(0, 0, 0, 0.5f), 2).OnComplete(() =>
        {
            GetAchieve(1);

            SoundManager.Instance.PlayEffect(SoundName.effect_sleep);
            m_goRoleWatchTV.SetActive(false);
            m_goRoleSleep.SetActive(true);
            m_WindowGame.MoveLevelPanel(2);
        });
    }

    public void OnClickMagicDoor()
    {
        Failed(0, 0, 3);
        GetAchieve(2);

        SoundManager.Instance.PlayEffect(SoundName.effect_dui);
        m_rtRoleScared.DOScale(Vector3.zero, 1);
    }

    private void Update()
    {
        // The found effect plays once, the first frame room 3 is shown.
        if (!m_bFound && m_RoomIndex == 3)
        {
            m_bFound = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_found);
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        // Transparent white undoes the black fades that LevelEnd and OnClickTV leave on the shared
        // background.
        UIRoot.Instance.m_LoadingBG.color = new Color(1, 1, 1, 0);
    }
}
