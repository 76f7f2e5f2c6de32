/*
 * Reacts to item setters in a level. The lighter burns the grass and chair and fails the level.
 * The frisbee lures the dog away. The grass draws the goat to the desk, where the goat is chased
 * off while the dog is still present, and otherwise its image becomes clickable. SetL14Goat grants
 * achievement 0, calls Success, and shrinks the grass away, swapping the scared child for the
 * studying one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 第14关
/// </summary>
public class Level014 : LevelBase
{
    //-------------------------
    // Unity中赋值组件
    public GameObject m_goRoleScared;   // 被吓的孩子
    public GameObject m_goRoleStudy;     // 学习的孩子
    public RectTransform m_rtDog;       // 小狗
    public RectTransform m_rtDogRun;    // 跑步小狗
    public RectTransform m_rtFrisbee;   // 飞盘
    public RectTransform m_rtGrassOnDesk;   // 桌子上的草
    public Image m_imgGoat;             // 羊
    public RectTransform m_rtGoatRun;   // 跑步的羊
    public GameObject m_goGrassBurning; // 燃烧的草
    public GameObject m_goChair;        // 椅子--变成灰
    public GameObject m_goRuin;          // 椅子--变成灰
    public GameObject m_goMask;         // 面具
     public GameObject m_goLighterOn;    // 打火机

    //-------------------------
    // 游戏逻辑

    public override void OnOpen()
    {
        base.OnOpen();

        SoundManager.Instance.PlayEffect(SoundName.effect_xiadao);
    }

    // 打火机
    public void SetL14Lighter()
    {
        // Failure is reported before the burn sequence plays.
        Failed(0, 0, 5);

        m_goLighterOn.SetActive(true);
        // Timeline: the lighter sound plays at 0 s; at 1 s the flame hides and the grass burns; at
        // 3 s the chair becomes ruins, the mask shows and achievement 1 is granted.
        DOTween.Sequence().
            AppendCallback(()=> 
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_lighter2);
            }).
            AppendInterval(1).
            AppendCallback(()=> 
            {
                m_goLighterOn.SetActive(false);
                SoundManager.Instance.PlayEffect(SoundName.effect_burning);
                m_rtGrassOnDesk.gameObject.SetActive(false);
                m_goGrassBurning.SetActive(true);
            }).
            AppendInterval(2).
            AppendCallback(() => 
            {
                m_goGrassBurning.SetActive(false);
                m_goChair.SetActive(false);
                m_goRuin.SetActive(true);
                m_goMask.SetActive(true);
                GetAchieve(1);
            });
    }

    // 飞盘
    public void SetL14Frisbee()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_wang1);
        DOTween.Sequence().
            AppendCallback(() =>
            {
                m_rtFrisbee.gameObject.SetActive(true);
            }).
            Append(m_rtFrisbee.DOAnchorPos(new Vector2(-1000, 250), 1)).
            InsertCallback(0.75f, () =>
            {
                m_rtDog.gameObject.SetActive(false);
                m_rtDogRun.gameObject.SetActive(true);
                m_rtDogRun.DOAnchorPosX(-1000, 0.75f);
            });
    }

    // 剪刀
    public void SetL14Scissors()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_scissors);
    }

    // 草
    public void SetL14Grass()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_goat);
        m_imgGoat.rectTransform.DOAnchorPosX(-130, 1).OnComplete(() =>
        {
            // SetL14Frisbee hides this dog object, so the outcome depends on whether the frisbee
            // was used before the grass.
            if (m_rtDog.gameObject.activeSelf)
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_wang1);
                GetAchieve(2);
                Failed(0, 0, 3);
                m_rtDog.DOAnchorPosY(-220, 1).OnComplete(() =>
                {
                    m_imgGoat.gameObject.SetActive(false);
                    m_rtGoatRun.gameObject.SetActive(true);
                    m_rtGoatRun.DOAnchorPosX(-600, 1);
                });
            }
            else
            {
                // Re-enabling raycastTarget lets the goat image receive clicks once it reaches the
                // desk unchallenged.
                m_imgGoat.raycastTarget = true;
            }
        });
    }

    // 羊
    public void SetL14Goat()
    {
        GetAchieve(0);
        Success(1, 1, 3);
        SoundManager.Instance.PlayEffect(SoundName.effect_eatGrass);

        // The child swap waits until the grass has finished shrinking over 2 s.
        m_rtGrassOnDesk.DOScale(Vector3.zero, 2).OnComplete(() =>
        {
            m_goRoleScared.SetActive(false);
            m_goRoleStudy.SetActive(true);
        });
    }
}
