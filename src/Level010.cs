/*
 * Stages a puzzle scene in which item handlers and click handlers each start DOTween sequences
 * whose timed callbacks swap sprites, play sounds and report results. Three flags tie the steps
 * together. The helmet sequence sets m_bSetL10Beer, and SetL10ChocolateToB checks it before
 * setting m_bSetL10Chocolate. Both cloud clicks must finish before Rain runs, and Rain reads both
 * flags to pick Success or Failed. Clicking the chocolate or the helmet fails at once, and so does
 * giving the chocolate to E.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 第 10 关
/// </summary>
public class Level010 : LevelBase
{
    /// <summary>
    /// Index 0 is the calm cat and index 1 the angry cat that CatAngry swaps in.
    /// </summary>
    public GameObject[] m_goCat;
    // 猫

    public Image m_imgTable;
    
    /// <summary>
    /// Index 0 is hidden when the coins are handed over, and index 1 at the 1.5 s step of the
    /// helmet sequence.
    /// </summary>
    public GameObject[] m_goHelmet;
    // 头盔

    public RectTransform m_rtCatChat;
    // 对话
    
    public RectTransform m_rtRoleAAndB;
    
    public RectTransform m_rtRoleEAndF;
    // E 与 F

    public RectTransform m_rtRoleBAndF;
    
    public GameObject m_goRoleA;
    public GameObject m_goRoleB;
    public GameObject m_goRoleE;
    public GameObject m_goRoleF;
    
    public GameObject m_goRoleAGive;
    public GameObject m_goRoleEShy;

    public RectTransform m_rtRoleERun;

    public GameObject m_goRoleFScared;
    public RectTransform m_rtRoleBTakeF;
    
    public RectTransform m_rtDoll;
    // 公仔
    
    public GameObject m_goRain;
    
    public GameObject m_goFourRoles;
    public GameObject m_goTwoRoles;
    
    public Image m_imgRainbow;
    // 彩虹
    
    public Image m_imgThor1;
    public GameObject m_goThor2;
    public GameObject m_goThor3;

    /// <summary>
    /// All three start at scale zero from OnOpen; the success branch of Rain pops them in the order
    /// 0, 1, 2 and shrinks 0 again on the way.
    /// </summary>
    public RectTransform[] m_rtChats;
    // 组合对话
    
    public GameObject m_goLighting;
    public GameObject m_goWind;
    
    /// <summary>
    /// Indices 0 and 1 are the two clickable clouds; index 2 replaces both when Rain runs.
    /// </summary>
    public RectTransform[] m_rtClouds;
    // 乌云 1
    // 乌云 2
    // 乌云 3

    private bool[] m_bClouds = new bool[2];
    
    /// <summary>
    /// Set at the 5.5 s step of SetL10Helmet; SetL10ChocolateToB takes its success path only once
    /// this is true, and Rain needs it for success.
    /// </summary>
    bool m_bSetL10Beer;
    /// <summary>
    /// Set only on the success path of SetL10ChocolateToB, so Rain can succeed only if the
    /// chocolate reached B after the helmet sequence.
    /// </summary>
    bool m_bSetL10Chocolate;

    /// <summary>
    /// Shrinks the cat's bubble and the three combined bubbles to zero so that later DOScale tweens
    /// to one make them pop in.
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();

        m_WindowBag.GetItem("L10SevenCoins", false);
        
        m_rtCatChat.localScale = Vector3.zero;
        m_rtChats[0].localScale = Vector3.zero;
        m_rtChats[1].localScale = Vector3.zero;
        m_rtChats[2].localScale = Vector3.zero;
    }

    /// <summary>
    /// The bubble grows over 0.25 s and stays for 1 s; the callback at 1.25 s starts its 0.25 s
    /// shrink, hands out the helmet and turns on raycasts for the table image.
    /// </summary>
    public void SetL10SevenCoins()
    {
        DOTween.Sequence()
            .Append(
                m_rtCatChat.DOScale(Vector3.one, 0.25f)
            )
            .AppendInterval(1f)
            .AppendCallback(delegate
            {
                m_rtCatChat.DOScale(Vector3.zero, 0.25f);
                m_WindowBag.GetItem("L10Helmet", true);
                m_imgTable.raycastTarget = true;
                m_goHelmet[0].SetActive(false);
                m_goCat[0].SetActive(false);
            });
    }

    public void OnClickChocolate()
    {
        CatAngry();
    }

    public void OnClickHelmet()
    {
        CatAngry();
    }

    /// <summary>
    /// Shared failure for clicking the chocolate or the helmet, which swaps cat 0 for cat 1.
    /// </summary>
    private void CatAngry()
    {
        // 失败
        Failed(0, 0, 2f);
        SoundManager.Instance.PlayEffect(SoundName.effect_emm);
        m_goCat[0].SetActive(false);
        m_goCat[1].SetActive(true);
    }
    
    /// <summary>
    /// The loading background takes raycasts from the start to the final callback at 6 s. The
    /// rainbow rises to y 400 by 0.5 s and the helmet goes at 1.5 s. The lightning follows at 4.5
    /// s, the beer flag is set at 5.5 s and the rainbow leaves to y 1400 by 6 s.
    /// </summary>
    public void SetL10Helmet()
    {
        UIRoot.Instance.m_LoadingBG.raycastTarget = true;
        
        DOTween.Sequence()
            .Append(
                m_imgRainbow.rectTransform.DOAnchorPosY(400f, 0.5f)
            )
            .AppendCallback(delegate
            {
                // These fades are started, not appended, so they run inside the following 1 s
                // interval instead of lengthening the sequence.
                m_imgRainbow.DOFade(0f, 0.5f);
                m_imgThor1.DOFade(1f, 0.5f);
            })
            .AppendInterval(1f)
            .AppendCallback(delegate
            {
                m_goHelmet[1].SetActive(false);
                m_imgThor1.gameObject.SetActive(false);
                m_goThor2.SetActive(true);
                SoundManager.Instance.PlayEffect(SoundName.effect_cry);
            })
            .AppendInterval(3f)
            .AppendCallback(delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_lighting);
                
                m_goLighting.SetActive(true);
                m_goRoleF.SetActive(false);
                m_goRoleFScared.SetActive(true);
                
                // A separate sequence, so the 0.5 s flash plays while the outer 1 s interval
                // counts down.
                DOTween.Sequence()
                    .AppendInterval(0.5f)
                    .AppendCallback(delegate
                    {
                        m_goLighting.SetActive(false);
                        SoundManager.Instance.PlayEffect(SoundName.effect_yun);
                    });

                m_goThor2.SetActive(false);
                m_goThor3.SetActive(true);
            })
            .AppendInterval(1f)
            .AppendCallback(delegate
            {
                m_goThor3.SetActive(false);
                
                m_imgRainbow.DOFade(1f, 0.5f);
                
                // From this point on, SetL10ChocolateToB takes its success path.
                m_bSetL10Beer = true;
            })
            .Append(
                m_imgRainbow.rectTransform.DOAnchorPosY(1400f, 0.5f)
            )
            .AppendCallback(delegate
            {
                UIRoot.Instance.m_LoadingBG.raycastTarget = false;
            });
    }

    /// <summary>
    /// Flags cloud 1 before its 0.5 s slide to x -1225, so Rain can tell when both clouds have
    /// moved.
    /// </summary>
    public void OnClickCloud1()
    {
        m_bClouds[0] = true;
        
        m_rtClouds[0].DOAnchorPosX(-1225f, 0.5f)
            .OnComplete(delegate
            {
                Rain();
            });
    }

    public void OnClickCloud2()
    {
        m_bClouds[1] = true;
        
        m_rtClouds[1].DOAnchorPosX(-1025f, 0.5f)
            .OnComplete(delegate
            {
                Rain();
            });
    }

    /// <summary>
    /// Runs when either cloud finishes moving, and returns early until both have moved; it clears
    /// the flags, so the other cloud's finish does not run it again.
    /// </summary>
    public void Rain()
    {
        if (!m_bClouds[0] || !m_bClouds[1]) return;
        m_bClouds[0] = m_bClouds[1] = false;
        
        m_rtClouds[0].gameObject.SetActive(false);
        m_rtClouds[1].gameObject.SetActive(false);

        m_rtClouds[2].gameObject.SetActive(true);
        
        // Cloud 3 bobs between its start height and y 420, taking 1 s each way, and never stops
        // because the loop count is -1.
        m_rtClouds[2].DOAnchorPosY(420f, 1f)
            .SetEase(Ease.Linear)
            .SetLoops(-1, LoopType.Yoyo);
        
        SoundManager.Instance.PlayEffect(SoundName.effect_rain, true);
        
        m_rtDoll.gameObject.SetActive(true);
        
        // The doll swings to -90 degrees and back forever, taking 0.75 s for each leg.
        m_rtDoll.DORotate(
            new Vector3(0, 0, -90), 0.75f,
            RotateMode.FastBeyond360
        )
            .SetLoops(-1, LoopType.Yoyo);
        
        m_goWind.SetActive(true);
        m_goRain.SetActive(true);
        
        // After 1 s all four role sprites and scared F are hidden, and the ending is chosen.
        DOTween.Sequence()
            .AppendInterval(1f)
            .AppendCallback(delegate
            {
                m_goRoleFScared.SetActive(false);
                m_goRoleA.SetActive(false);
                m_goRoleB.SetActive(false);
                m_goRoleE.SetActive(false);
                m_goRoleF.SetActive(false);

                // Success needs both flags. For example, if the helmet sequence has finished but
                // the chocolate was never given to B, this takes the failure branch.
                if (m_bSetL10Beer && m_bSetL10Chocolate)
                {
                    GetAchieve(0);
                    
                    Success(2, 2, 7.5f);
                    
                    m_goTwoRoles.SetActive(true);
                    
                    // Counting from this callback, bubble 0 is in by 2.25 s and lightning shows
                    // from 3.25 to 3.45 s. Bubble 1 is in by 3.7 s, bubble 0 is gone by 3.95 s and
                    // bubble 2 is in by 5.2 s.
                    DOTween.Sequence()
                        .AppendInterval(2f)
                        .Append(
                            m_rtChats[0].DOScale(Vector3.one, 0.25f)
                        )
                        .AppendInterval(1f)
                        .AppendCallback(delegate
                        {
                            m_goLighting.SetActive(true);
                            SoundManager.Instance.PlayEffect(SoundName.effect_lighting);
                        })
                        .AppendInterval(0.2f)
                        .AppendCallback(delegate
                        {
                            m_goLighting.SetActive(false);
                        })
                        .Append(
                            m_rtChats[1].DOScale(Vector3.one, 0.25f)
                        )
                        .Append(
                            m_rtChats[0].DOScale(Vector3.zero, 0.25f)
                        )
                        .AppendInterval(1f)
                        .Append(
                            m_rtChats[2].DOScale(Vector3.one, 0.25f)
                        );
                }
                else
                {
                    Failed(0, 0, 2f);
                    GetAchieve(1);
                    m_goFourRoles.SetActive(true);
                }
            });
    }

    /// <summary>
    /// Giving the chocolate to E fails at once, and the rest only plays the scene. B and F slide to
    /// x -1100 in 0.25 s, shy E turns into running E at 1.25 s, and E runs to x -600 from 1.75 s.
    /// </summary>
    public void SetL10ChocolateToE()
    {
        Failed(0, 0, 4f);
        GetAchieve(2);
        
        m_goRoleA.SetActive(false);
        m_goRoleB.SetActive(false);
        m_goRoleE.SetActive(false);
        m_goRoleF.SetActive(false);
        
        m_goRoleFScared.SetActive(false);
        
        m_goRoleAGive.SetActive(true);
        m_goRoleEShy.SetActive(true);
        
        SoundManager.Instance.PlayEffect(SoundName.effect_kami);
        
        DOTween.Sequence()
            .Append(
                m_rtRoleBAndF.DOAnchorPosX(-1100f, 0.25f)
            )
            .AppendInterval(1f)
            .AppendCallback(delegate
            {
                m_goRoleEShy.SetActive(false);
                m_rtRoleERun.gameObject.SetActive(true);
            })
            .AppendInterval(0.5f)
            .AppendCallback(delegate
            {
                m_rtRoleERun.DOAnchorPosX(-600f, 1f);
                SoundManager.Instance.PlayEffect(SoundName.effect_fly);
            });
    }
    
    public void SetL10ChocolateToB()
    {
        // The beer flag is set only at the 5.5 s step of SetL10Helmet, so a chocolate given before
        // that goes to the failure branch below.
        if (m_bSetL10Beer)
        {
            // Stays on until the last callback 2 s later, the same way SetL10Helmet wraps its
            // sequence.
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            
            SoundManager.Instance.PlayEffect(SoundName.effect_hmsh);
            
            m_bSetL10Chocolate = true;
            
            m_rtRoleAAndB.gameObject.SetActive(true);
            
            m_goRoleA.SetActive(false);
            m_goRoleB.SetActive(false);
            
            DOTween.Sequence()
                .AppendInterval(1f)
                .AppendCallback(delegate
                {
                    m_goRoleFScared.SetActive(false);
                    m_rtRoleAAndB.gameObject.SetActive(false);
                    m_goRoleA.SetActive(true);
                    m_rtRoleBTakeF.gameObject.SetActive(true);
                })
                .AppendInterval(1f)
                .AppendCallback(delegate
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_fly);
                    SoundManager.Instance.PlayEffect(SoundName.effect_wohe);
                    m_rtRoleBTakeF.DOAnchorPosX(-500f, 1f);
                    UIRoot.Instance.m_LoadingBG.raycastTarget = false;
                });
        }
        else
        {
            // On failure, A and B leave together, sliding to x -1800 over 2 s from t = 1 s. E and
            // F appear together at 2 s and slide to x -500 from 3 s.
            Failed(0, 0, 5f);
            
            m_rtRoleAAndB.gameObject.SetActive(true);
            
            m_goRoleA.SetActive(false);
            m_goRoleB.SetActive(false);
            
            DOTween.Sequence()
                .AppendInterval(1f)
                .AppendCallback(delegate
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_fly);
                    m_rtRoleAAndB.DOAnchorPosX(-1800f, 2f);
                })
                .AppendInterval(1f)
                .AppendCallback(delegate
                {
                    m_goRoleE.SetActive(false);
                    m_goRoleF.SetActive(false);
                    
                    SoundManager.Instance.PlayEffect(SoundName.effect_heng);
                    
                    m_rtRoleEAndF.gameObject.SetActive(true);
                })
                .AppendInterval(1f)
                .AppendCallback(delegate
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_fly);
                    m_rtRoleEAndF.DOAnchorPosX(-500f, 2f);
                });
        }
    }
}
