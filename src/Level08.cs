/*
 * Plays one puzzle level as a set of DOTween timelines that swap which sprite objects are active
 * and trigger sound effects, with LevelBase's GetAchieve, Success and Failed reporting the
 * outcome. OnOpen starts a looping fight scene after two seconds, and each click or item handler
 * then runs its own one-shot sequence. SetL8BoxingGlove sets m_bHaveGlove, which makes Wrong do
 * nothing afterwards. OnClickFight and OnClickRoleG stop the looping sounds by pausing m_seqSound,
 * which only exists once OnOpen's delayed callback has run.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static SoundManager;

public class Level08 : LevelBase
{
    public Image m_imgRoleG;
    public GameObject[] m_goRoleE;
    public GameObject m_goBadBoys;
    public GameObject m_goFight;
    public RectTransform m_rtRoleRun2;
    public RectTransform m_rtRoleFly2;
    public GameObject m_goRoleLieDown2;
    public GameObject m_goRoleStand;
    public RectTransform m_rtRoleRun1;
    public RectTransform m_rtRoleRun1Glove;
    public RectTransform m_rtRoleAttack;
    public RectTransform m_rtRoleFly1;
    public GameObject m_goRoleLieDown1;
    public GameObject[] m_goRoleHit;
    public GameObject[] m_goRoleEHoldRole;
    public GameObject m_goPaohui;
    public RectTransform m_rtPaohuiAttack;
    public RectTransform m_rtPaohuiFly;
    /// <summary>
    /// Set only by SetL8BoxingGlove; once true, Wrong skips its failure path.
    /// </summary>
    private bool m_bHaveGlove;
    /// <summary>
    /// Endless loop that replays effect_banzhang every two seconds; created in OnOpen's delayed
    /// callback and paused, not killed, by OnClickFight and OnClickRoleG.
    /// </summary>
    private Sequence m_seqSound;

    public override void OnOpen()
    {
        base.OnOpen();
        DOTween.Sequence().AppendInterval(2).AppendCallback(delegate
        {
            m_goRoleE[0].SetActive(false);
            m_goBadBoys.SetActive(false);
            m_goFight.SetActive(true);
            // m_imgRoleG receives pointer clicks only from this point on; OnClickFight turns this
            // off again.
            m_imgRoleG.raycastTarget = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_fight, true);
            // SetLoops(-1) repeats without end, so the callback fires at 0, 2, 4 s and so on until
            // the sequence is paused.
            m_seqSound = DOTween.Sequence().AppendCallback(delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_banzhang);
            }).AppendInterval(2).SetLoops(-1);

        });
    }

    public void OnClickFight()
    {
        // Disabled first so m_imgRoleG can't be clicked again while this sequence plays.
        m_imgRoleG.raycastTarget = false;
        SoundManager.Instance.StopEffectLoop();
        m_seqSound.Pause();
        // Six effect_dida hits at 0.0 to 0.5 s and six effect_fall2 hits at 0.6 to 1.1 s, 0.1 s
        // apart; the sequence's length is set by its last insert, 1.1 s.
        DOTween.Sequence().InsertCallback(0, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dida);
        }).InsertCallback(0.1f, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dida);
        }).InsertCallback(0.2f, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dida);
        }).InsertCallback(0.3f, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dida);
        }).InsertCallback(0.4f, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dida);
        }).InsertCallback(0.5f, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_dida);
        }).InsertCallback(0.6f, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_fall2);
        }).InsertCallback(0.7f, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_fall2);
        }).InsertCallback(0.8f, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_fall2);
        }).InsertCallback(0.9f, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_fall2);
        }).InsertCallback(1, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_fall2);
        }).InsertCallback(1.1f, delegate
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_fall2);
        })
        .AppendCallback(delegate
        {
            // AppendCallback lands at the end of the inserts, so the fight scene is swapped for
            // m_goPaohui at 1.1 s, together with the last effect_fall2.
            m_goFight.SetActive(false);
            m_goPaohui.SetActive(true);
        });
    }

    public void OnClickRoleE2()
    {
        // Walks m_rtRoleRun2 to (-1330, -210) in one second, then replaces it with the standing
        // pose.
        DOTween.Sequence().Append(m_rtRoleRun2.DOAnchorPos(new Vector2(-1330, -210), 1)).AppendCallback(delegate
        {
            m_rtRoleRun2.gameObject.SetActive(false);
            m_goRoleStand.SetActive(true);
        });
    }

    public void SetL8BoxingGlove()
    {
        // Success path: the glove run and the attacker's approach both take 0 to 1 s,
        // AppendInterval pushes the hit to 1.5 s, and later inserts step through the frames at
        // 1.75, 2, 2.25, 3 and 4 s.
        GetAchieve(0);
        Success(2, 2, 5F);
        // Set before the animation starts, so a Wrong call during it no longer fails the level.
        m_bHaveGlove = true;
        m_rtRoleRun1Glove.gameObject.SetActive(true);
        DOTween.Sequence().Insert(0, m_rtRoleRun1Glove.DOAnchorPos(new Vector2(230, -60), 1))
            .Insert(0, m_rtPaohuiAttack.DOAnchorPos(new Vector2(330, -70), 1))
            .InsertCallback(1, delegate
            {
                m_rtRoleRun1Glove.gameObject.SetActive(false);
                m_rtRoleAttack.gameObject.SetActive(true);
            }).AppendInterval(0.5F)
            .AppendCallback(delegate
            {
                // Runs at 1.5 s, the same moment the insert below starts m_rtPaohuiFly sliding to
                // x = 670; that slide finishes at 2.5 s.
                SoundManager.Instance.PlayEffect(SoundName.effect_dida);
                m_rtRoleAttack.gameObject.SetActive(false);
                m_goRoleHit[0].SetActive(true);
                m_rtPaohuiAttack.gameObject.SetActive(false);
                m_rtPaohuiFly.gameObject.SetActive(true);
            })
            .Insert(1.5F, m_rtPaohuiFly.DOAnchorPosX(670, 1))
            .InsertCallback(1.75F, delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_yun);
                m_goRoleHit[0].SetActive(false);
                m_goRoleHit[1].SetActive(true);
            })
            .InsertCallback(2, delegate
            {
                m_goRoleHit[1].SetActive(false);
                m_goRoleHit[2].SetActive(true);
            })
            .InsertCallback(2.25F, delegate
            {
                m_goRoleHit[2].SetActive(false);
                // m_goRoleE[1] is hidden here because the m_goRoleEHoldRole frames take its place
                // from now on.
                m_goRoleE[1].SetActive(false);
                m_goRoleEHoldRole[0].SetActive(true);
                SoundManager.Instance.PlayEffect(SoundName.effect_kami);
            })
            .InsertCallback(3, delegate
            {
                m_goRoleEHoldRole[0].SetActive(false);
                m_goRoleEHoldRole[1].SetActive(true);
            })
            .InsertCallback(4, delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_land);
                m_goRoleEHoldRole[1].SetActive(false);
                m_goRoleEHoldRole[2].SetActive(true);
            });
    }

    public void Wrong()
    {
        // Only fails while no glove is held; after SetL8BoxingGlove this method does nothing.
        if (!m_bHaveGlove)
        {
            GetAchieve(2);
            Failed(0, 0, 3.0f);
            m_rtRoleRun1.gameObject.SetActive(true);
            // Both figures converge over 1 s; contact at 1 s swaps in the flying pose, and the 0.5
            // s interval puts the lying pose at 1.5 s.
            DOTween.Sequence().Insert(0, m_rtRoleRun1.DOAnchorPos(new Vector2(250, -50), 1))
                .Insert(0, m_rtPaohuiAttack.DOAnchorPos(new Vector2(330, -70), 1))
                .InsertCallback(1, delegate
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_dida);
                    m_rtRoleRun1.gameObject.SetActive(false);
                    m_rtRoleFly1.gameObject.SetActive(true);
                    SoundManager.Instance.PlayEffect(SoundName.effect_fall2);
                }).AppendInterval(0.5F)
                .AppendCallback(delegate
                {
                    m_rtRoleFly1.gameObject.SetActive(false);
                    m_goRoleLieDown1.SetActive(true);
                });

        }
    }

    public void OnClickRoleG()
    {
        Failed(0, 0, 4.0F);
        GetAchieve(1);
        // Stops both looping sounds started in OnOpen, as OnClickFight does.
        SoundManager.Instance.StopEffectLoop();
        m_seqSound.Pause();
        // Timeline: run to x = -1070 over 1 s, swap to the flying pose, slide to x = -1000 over
        // 0.5 s, then lie down at 1.5 s; m_rtRoleRun2 is also moved by OnClickRoleE2.
        DOTween.Sequence().Append(m_rtRoleRun2.DOAnchorPosX(-1070, 1))
            .AppendCallback(delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_dida);
                SoundManager.Instance.PlayEffect(SoundName.effect_fall2);
                m_rtRoleRun2.gameObject.SetActive(false);
                m_rtRoleFly2.gameObject.SetActive(true);
            }).Append(m_rtRoleFly2.DOAnchorPosX(-1000, 0.5F))
            .AppendCallback(delegate
            {
                m_rtRoleFly2.gameObject.SetActive(false);
                m_goRoleLieDown2.SetActive(true);
            });
    }
}
