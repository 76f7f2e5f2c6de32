/*
 * Runs a level where a tap, a plunger and a refrigerator race against one timeline, m_seqWater.
 * OnOpen builds that timeline and rewinds it to a paused state, and it plays only once the plunger
 * is set and the tap is open, in either order. OpenRefrigerator pauses it and checks
 * m_bWaterFilled. Opening the refrigerator after the 4 s mark but before the 7 s failure check
 * succeeds, while opening it earlier fails.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static SoundManager;

public class Level09 : LevelBase
{
    public RectTransform m_rtWater;
    public GameObject m_goWaterfall;
    public GameObject m_goRole;
    public GameObject m_goRoleScared;
    public Image m_goHeat;
    public Image[] m_imgRole;
    public Image[] m_imgIce;
    public RectTransform m_rtRoleUseHand;
    public RectTransform m_rtWaterOnGround;
    /// <summary>
    /// Becomes true at 4 s of m_seqWater, when the basin has reached full scale.
    /// </summary>
    private bool m_bWaterFilled;
    private bool m_bOpenWaterTap;
    private bool m_bSetPlunger;
    private bool m_bOpenRefrigerator;
    private Sequence m_seqWater;

    public override void OnOpen()
    {
        base.OnOpen();
        // Timeline: the basin grows to 1.6 over 0 to 4 s, the waterfall appears at 4 s, floor
        // water grows from 4 s to 14 s, and at 7 s the level fails unless the refrigerator was
        // opened.
        m_seqWater = DOTween.Sequence()
            .Insert(0, m_rtWater.DOScale(new Vector3(1.6F, 1.6F, 1), 4))
            .InsertCallback(4, delegate
            {
                m_goWaterfall.SetActive(true);
                m_bWaterFilled = true;
            })
            .Insert(4, m_rtWaterOnGround.DOScale(new Vector3(-1, 18, 1), 10))
            .InsertCallback(7, delegate
            {
                if (!m_bOpenRefrigerator)
                {
                    m_goHeat.gameObject.SetActive(false);
                    m_WindowGame.MoveLevelPanel(3);
                    SoundManager.Instance.PlayEffect(SoundName.effect_dui);
                    Failed(0, 0, 3F);
                    m_goRole.SetActive(false);
                    m_goRoleScared.SetActive(true);
                }
            });
        // Rewind returns to the start and pauses, so nothing runs until SetL9Plunger and
        // OnClickWaterTap have both happened.
        m_seqWater.Rewind(true);
    }

    public void GetL9Plunger()
    {
        m_RoomEnable[1] = false;
    }

    public void SetL9Plunger()
    {
        m_bSetPlunger = true;
        // This method and OnClickWaterTap each check the other's flag, so whichever of the two
        // runs second starts the water.
        if (m_bOpenWaterTap)
        {
            m_seqWater.Play();
        }
    }

    public void OnClickWaterTap()
    {
        m_goRole.SetActive(false);
        m_goHeat.gameObject.SetActive(false);
        m_bOpenWaterTap = true;
        if (m_bSetPlunger)
        {
            m_seqWater.Play();
        }
        SoundManager.Instance.PlayEffect(SoundName.effect_water2, true);
    }

    public void OnClickSink()
    {
        // Tap open without the plunger means m_seqWater was never started, so this branch runs its
        // own short basin animation instead.
        if (m_bOpenWaterTap&&!m_bSetPlunger)
        {
            GetAchieve(1);
            Failed(0, 0, 4F);
            m_seqWater.Pause();
            m_rtRoleUseHand.gameObject.SetActive(true);
            DOTween.Sequence()
                .Insert(0, m_rtWater.DOScale(new Vector3(1.6F, 1.6F, 1), 1))
                .InsertCallback(1, delegate
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_yun);
                    m_rtWater.DOScale(Vector3.zero, 1);
                    // FastBeyond360 makes the 720 degrees spin two full turns instead of taking
                    // the shortest path.
                    m_rtRoleUseHand.DOLocalRotate(new Vector3(0, 0, 720), 2, RotateMode.FastBeyond360);
                    m_rtRoleUseHand.DOScale(Vector3.zero, 2);
                });
        }
    }
    public void OpenRefrigerator()
    {
        m_seqWater.Pause();
        m_rtWaterOnGround.gameObject.SetActive(false);
        // Ends the looping effect_water2 started by OnClickWaterTap.
        SoundManager.Instance.StopEffectLoop();
        SoundManager.Instance.PlayEffect(SoundName.effect_ice);
        // Also stops the 7 s callback from failing the level, should m_seqWater reach it.
        m_bOpenRefrigerator = true;
        // For example, opened at 5 s of the water timeline, m_bWaterFilled is already true, so the
        // ice fades in; opened at 3 s, it is still false and the level fails.
        if (m_bWaterFilled)
        {
            m_goRole.SetActive(true);
            GetAchieve(0);
            Success(1, 1, 5F);
            DOTween.Sequence()
                .Insert(0, m_imgIce[0].DOFade(1, 1))
                .Insert(1, m_imgIce[1].DOFade(1, 1))
                .Insert(2, m_imgIce[2].DOFade(1, 1))
           .InsertCallback(2, delegate
           {
               m_WindowGame.MoveLevelPanel(2);
               m_goHeat.DOFade(0, 0.5F);
           });
        }
        else
        {
            GetAchieve(2);
            Failed(0, 0, 4F);
            m_imgRole[0].enabled = true;
            DOTween.Sequence().AppendInterval(1).AppendCallback(delegate
            {
                m_imgRole[1].DOFade(1, 2);
            });
        }
    }
}
