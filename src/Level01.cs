/*
 * A level in which a visitor knocks and either comes in or is let in. Whether the cloak was
 * equipped decides between the scare ending, which succeeds, and the dragged-away endings, which
 * fail. Init builds the knocking sequence, and OpenDoor and Come rewind it to stop it. Come is
 * guarded by m_Come so it runs only once, whether the countdown or SetL1Cloak reaches it first.
 * m_Equiped is set only by SetL1Cloak, and it picks the branch in both OpenDoor and Come.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level01 : LevelBase
{
    public float m_ComeTime = 10;
    public GameObject m_Role;
    public Image m_RoleScared;

    public Image m_RoleB;
    public Image m_RoleBScared;
    public GameObject m_RoleBWatch;
    public Image[] m_RoleBHead;
    public Image m_RoleBRunAway;

    public GameObject m_TwoRolesPlay;
    public GameObject m_TwoRolesForce;

    public RectTransform m_BoomTrans;
    public Image m_BrokenDoor;
    private Sequence m_QMTweener;
    private bool m_Equiped;
    private bool m_Come;
    public override void Init()
    {
        base.Init();
        // At 1 s the knock sound plays and the mark grows to full size in 0.1 s. From 1.1 s it
        // pulses to 1.3 with six 0.1 s yoyo loops, which end back at 1 at 1.7 s. It then shrinks
        // to zero by 1.8 s.
        m_QMTweener = DOTween.Sequence().InsertCallback(1, () =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_qm);
        }).Insert(1, m_BoomTrans.DOScale(Vector3.one, 0.1f)).Insert(1.1f, m_BoomTrans.DOScale(new Vector2(1.3f, 1.3f), 0.1f).SetLoops(6, LoopType.Yoyo)).
        Insert(1.7f, m_BoomTrans.DOScale(Vector2.zero, 0.1f)).SetLoops(1, LoopType.Restart);
    }
    /// <summary>
    /// Overrides the base timeout, so running out of time starts the break-in instead of failing at
    /// once.
    /// </summary>
    public override void TimeFinish()
    {
        Come();
    }

    public void SetL1Cloak()
    {
        m_Equiped = true;
        Come();
    }
    public void OpenDoor()
    {
        // Rewinding resets the knocking sequence, so the sound and the mark stop before either
        // ending starts.
        m_QMTweener.Rewind();
        if (m_Equiped)
        {
            GetAchieve(0);
            // With the cloak on, the success result opens after 6 s. Scare runs at 2 s and RunAway
            // at 4 s, so both finish under the result's delay.
            Success(1, 1, 6);
            SoundManager.Instance.StopBGM();
            SoundManager.Instance.PlayEffect(SoundName.effect_kbkm);
            DOTween.Sequence().AppendInterval(2).AppendCallback(() => { Scare(); }).AppendInterval(2).AppendCallback(() =>
            {
                RunAway();
            });
        }
        else
        {
            GoToPlay();
        }
    }

    public void Come()
    {
        // Without this guard, the timer and the cloak could each start a second break-in sequence.
        if (m_Come)
        {
            return;
        }
        m_Come = true;
        m_QMTweener.Rewind();
        DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_gm);
            m_BrokenDoor.enabled = true;
            m_WindowGame.MoveLevelPanel(2);
            if (m_Equiped)
            {
                GetAchieve(0);
                Success(1, 1, 5);
                // Sets the watching, scared and fleeing images to fixed positions before Scare and
                // RunAway show them.
                m_RoleBWatch.GetComponent<RectTransform>().anchoredPosition = new Vector2(-5, -200);
                m_RoleBScared.GetComponent<RectTransform>().anchoredPosition = new Vector2(117, -114);
                m_RoleBRunAway.GetComponent<RectTransform>().anchoredPosition = new Vector2(110, -114);
                // Scare runs 1 s after the break-in and RunAway 3 s after it, while the success
                // result waits 5 s.
                DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
                {
                    Scare();
                }).AppendInterval(2).AppendCallback(() =>
                {
                    RunAway();
                });
            }
            else
            {
                ForceToPlay();
            }
        });
    }
    public void Scare()
    {
        m_RoleBWatch.SetActive(true);
        m_RoleB.enabled = false;
        SoundManager.Instance.PlayBGM(SoundName.bgm_guiyi);
        // The inner sequence shows the three head images in turn every 0.2 s. One cycle takes 0.6
        // s, so 5 loops take 3 s. Separately, the outer sequence waits 1 s and then switches to
        // the scared image.
        DOTween.Sequence().AppendCallback(() =>
        {
            DOTween.Sequence().AppendCallback(() =>
            {
                m_RoleBHead[0].enabled = true;
                m_RoleBHead[1].enabled = false;
                m_RoleBHead[2].enabled = false;
            }).AppendInterval(0.2f).AppendCallback(() =>
            {
                m_RoleBHead[0].enabled = false;
                m_RoleBHead[1].enabled = true;
                m_RoleBHead[2].enabled = false;
            }).AppendInterval(0.2f).AppendCallback(() =>
            {
                m_RoleBHead[0].enabled = false;
                m_RoleBHead[1].enabled = false;
                m_RoleBHead[2].enabled = true;
            }).AppendInterval(0.2f).SetLoops(5);
        }).AppendInterval(1).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_xiadao);
            m_RoleBScared.enabled = true;
            m_RoleBWatch.SetActive(false);
        });
    }
    public void RunAway()
    {
        // Swaps the scared image for the fleeing one, slides it to x = -900 from 1 s to 2 s, and
        // at 2 s restores the main music that Scare replaced.
        m_WindowGame.MoveLevelPanel(1);
        DOTween.Sequence().AppendCallback(() =>
        {
            m_RoleBScared.enabled = false;
            m_RoleBRunAway.enabled = true;
        }).AppendInterval(1).AppendCallback(() =>
        {
            m_RoleBRunAway.rectTransform.DOAnchorPosX(-900, 1);
            SoundManager.Instance.PlayEffect(SoundName.effect_fly);
        }).AppendInterval(1).AppendCallback(() =>
        {
            SoundManager.Instance.PlayBGM(SoundName.bgm_main);
        });
    }
    public void GoToPlay()
    {
        m_RoleB.enabled = false;
        m_TwoRolesPlay.SetActive(true);
        SoundManager.Instance.PlayEffect(SoundName.effect_wohe);

        // After 1 s the pair slides to x = -1000 over 2 s; the failure result opens at 3 s.
        DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_deep);
            m_TwoRolesPlay.GetComponent<RectTransform>().DOAnchorPosX(-1000, 2);
        });
        GetAchieve(1);
        Failed(0, 0, 3);
    }
    public void ForceToPlay()
    {
        m_Role.SetActive(false);
        m_RoleB.enabled = false;
        m_TwoRolesForce.SetActive(true);
        // After 1 s the pair is dragged to x = -1000 over 3 s; the failure result opens at 4 s.
        DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_fuckq);
            m_WindowGame.MoveLevelPanel(1);
            m_TwoRolesForce.GetComponent<RectTransform>().DOAnchorPosX(-1000, 3);
        });
        GetAchieve(2);
        Failed(0, 0, 4);
    }
}
