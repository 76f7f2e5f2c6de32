/*
 * Runs a puzzle scene with Erlangshen and Xiaotianquan, where each item handler swaps sprites and
 * plays timed DOTween sequences. Every weapon handler ends in Fight. The first Fight brings both
 * characters in, and a later Fight while Erlangshen is showing fails and removes the weapon that
 * was used. Throwing the bone sets m_bSetL11Bone and sends the dog running. The brick knocks
 * Erlangshen down, and then fails unless the bone came first. Once he is down, Fight does nothing,
 * and only SetL11Aex2 calls Success.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 第 11 关
/// </summary>
public class Level011 : LevelBase
{
    public GameObject m_goRoleThink;
    public GameObject m_goRoleStudy;
    public GameObject m_goRoleScared;
    public GameObject m_goRoleHit;
    public GameObject m_goRoleDown;
    public GameObject m_goRoleThrow;

    public GameObject[] m_goRoleWeapons;
    // 武器

    public RectTransform m_rtL11Brick;
    public RectTransform m_rtL11Bone;

    public GameObject m_goErlangshen;

    public GameObject m_goErlangshenDown;
    
    bool m_bSetL11Bone;
    bool m_bSetL11Brick;

    public Image m_imgErlangshenMiss;
    public GameObject m_goXiaotianquan;
    public RectTransform m_rtXiaotianquanRun;

    public GameObject m_goFight;
    
    /// <summary>
    /// The Get handlers pass -1 so that no weapon is hidden; the Set handlers pass the index of
    /// their weapon in m_goRoleWeapons.
    /// </summary>
    public void GetL11Aex()
    {
        Fight(-1);
    }
    
    public void GetL11Spear()
    {
        Fight(-1);
    }
    
    public void GetL5ChangHong()
    {
        Fight(-1);
    }

    /// <summary>
    /// Success path: 1 s after the sound, the thinking role and weapon 0 give way to the studying
    /// role.
    /// </summary>
    public void SetL11Aex2()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_stick);
        
        DOTween.Sequence()
            .AppendInterval(1f)
            .AppendCallback(delegate
            {
                m_goRoleThink.SetActive(false);
                m_goRoleWeapons[0].SetActive(false);
                m_goRoleStudy.SetActive(true);
                GetAchieve(0);
                Success(1, 1, 3f);
            });
    }
    
    public void SetL11Aex()
    {
        Fight(0);
    }
    
    public void SetL11Spear()
    {
        Fight(1);
    }
    
    public void SetL5ChangHong()
    {
        Fight(2);
    }
    
    /// <summary>
    /// The bone spins a full turn and flies to (900, 400) in 0.5 s. On arrival the dog switches to
    /// its running sprite and runs to x 1000, and that running sprite stops a later Fight from
    /// bringing the dog back.
    /// </summary>
    public void SetL11Bone()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_throw);
        
        m_bSetL11Bone = true;
        
        m_goRoleScared.SetActive(false);
        m_goRoleThrow.SetActive(true);
        m_rtL11Bone.gameObject.SetActive(true);
        
        m_rtL11Bone.DORotate(new Vector3(0, 0, 360), 0.5f);
        m_rtL11Bone.DOAnchorPos(new Vector2(900, 400), 0.5f)
            .OnComplete(delegate
            {
                m_goXiaotianquan.SetActive(false);
                m_rtXiaotianquanRun.gameObject.SetActive(true);
                m_rtXiaotianquanRun.DOAnchorPosX(1000f, 1f);
                SoundManager.Instance.PlayEffect(SoundName.effect_wang1);
                m_goRoleThink.SetActive(true);
                m_goRoleThrow.SetActive(false);
            });
    }
    
    /// <summary>
    /// The brick flies to (900, 500) in 0.5 s. At 0.2 s Erlangshen is swapped for the shaking miss
    /// image, and after the shake he returns while the miss image fades and the brick bounces to
    /// (-200, -50). After a further 0.3 s he is knocked down.
    /// </summary>
    public void SetL11Brick()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_throw);
        
        m_goRoleThink.SetActive(false);
        m_goRoleScared.SetActive(false);
        m_goRoleThrow.SetActive(true);
        
        m_rtL11Brick.gameObject.SetActive(true);
        m_rtL11Brick.DOAnchorPos(new Vector2(900, 500), 0.5f);

        DOTween.Sequence()
            .InsertCallback(0.2f, delegate
            {
                m_goErlangshen.SetActive(false);
                m_imgErlangshenMiss.gameObject.SetActive(true);
            })
            .Append(
                m_imgErlangshenMiss.rectTransform.DOShakeAnchorPos(0.25f, new Vector2(30f, 0))
            )
            .AppendCallback(delegate
            {
                m_goErlangshen.SetActive(true);
                m_imgErlangshenMiss.DOFade(0f, 0.5f);
                m_rtL11Brick.DOAnchorPos(new Vector2(-200, -50), 0.5f);
            })
            .AppendInterval(0.3f)
            .AppendCallback(delegate
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_land);
                m_goErlangshen.SetActive(false);
                m_goErlangshenDown.SetActive(true);
                m_goRoleThink.SetActive(true);
                m_goRoleThrow.SetActive(false);

                // If the bone was not thrown first, the dog is still present. After 0.5 s it runs
                // to (270, 60) in 0.5 s and the role falls.
                if (!m_bSetL11Bone)
                {
                    GetAchieve(2);
                    Failed(0, 0, 3f);
                    
                    DOTween.Sequence()
                        .AppendInterval(0.5f)
                        .AppendCallback(delegate
                        {
                            m_goXiaotianquan.SetActive(false);
                            m_rtXiaotianquanRun.gameObject.SetActive(true);
                            m_rtXiaotianquanRun.localScale = Vector3.one;
                            SoundManager.Instance.PlayEffect(SoundName.effect_wang1);
                        })
                        .Append(
                            m_rtXiaotianquanRun.DOAnchorPos(new Vector2(270, 60), 0.5f)
                        )
                        .AppendCallback(delegate
                        {
                            m_goRoleThink.SetActive(false);
                            m_goRoleThrow.SetActive(false);
                            m_goRoleDown.SetActive(true);
                        });
                }
                else
                {
                    m_bSetL11Brick = true;
                }
            });
    }
    
    // type 与武器对应，-1 表示不与武器对应
    public void Fight(int type = -1)
    {
        // Once the brick has knocked Erlangshen down, every Fight call returns here.
        if (m_goErlangshenDown.activeInHierarchy)
        {
            return;
        }
        
        // The first call slides Erlangshen and the dog in over 0.5 s. Later calls made while he is
        // showing take the failing fight branch.
        if (!m_goErlangshen.activeSelf)
        {
            m_goErlangshen.SetActive(true);
            m_goErlangshen.GetComponent<RectTransform>().DOAnchorPosX(375f, 0.5f);
            m_goXiaotianquan.SetActive(true);
            m_goXiaotianquan.GetComponent<RectTransform>().DOAnchorPosX(499f, 0.5f);
        }
        else
        {
            Failed(0, 0, 4f);
            SoundManager.Instance.PlayEffect(SoundName.effect_emm);
            
            DOTween.Sequence()
                .AppendInterval(1f)
                .AppendCallback(delegate
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_fight);
                    
                    m_goFight.SetActive(true);
                    m_goErlangshen.SetActive(false);
                    m_goXiaotianquan.SetActive(false);
                    m_goRoleScared.SetActive(false);
                    
                    // A type of -1, or any value other than 0 to 2, hides no weapon.
                    switch (type)
                    {
                        case 0:
                            m_goRoleWeapons[0].SetActive(false);
                            break;
                        case 1:
                            m_goRoleWeapons[1].SetActive(false);
                            break;
                        case 2:
                            m_goRoleWeapons[2].SetActive(false);
                            break;
                    }
                })
                .AppendInterval(1f)
                .AppendCallback(delegate
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_cry);
                    
                    m_goFight.SetActive(false);
                    m_goRoleHit.SetActive(true);
                    m_goErlangshen.SetActive(true);
                    
                    // The dog comes back only if its running version is not showing; after the bone
                    // was thrown it has run off.
                    if (!m_rtXiaotianquanRun.gameObject.activeInHierarchy)
                    {
                        m_goXiaotianquan.SetActive(true);
                    }
                    
                    GetAchieve(1);
                });
        }
    }
}
