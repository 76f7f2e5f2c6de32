/*
 * Runs a level in which the player must cage the dog with the meat rod before spraying water.
 * SetL4FishingRodWithMeat is the only code that enables m_DogStand, so SetL4WaterPipe succeeds
 * only after the rod. Otherwise the dog escapes and the level fails. Touching the meat, or
 * clicking the dog before the rod is used, runs RolePoisoning, which also fails the level.
 * m_bUseRod makes ClickDog do nothing once the rod has been used.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level04 : LevelBase
{
    public Image m_FishingRodWithMeat;
    public Image m_Dog;
    public Image m_CageOpen;
    public Image m_CageClose;
    public GameObject m_WaterEffect;

    public GameObject m_RoleS;
    public GameObject m_RoleF;
    public GameObject m_RoleScared;
    public Image m_RolePoisoning;
    public Image m_RoleClosetoDog;
    public Image m_DogStand;
    public Image m_DogMiss;
    public Image m_DogRun;
    public RectTransform m_Fly;

    bool m_bUseRod;

    public override void OnOpen()
    {
        base.OnOpen();
        SoundManager.Instance.PlayEffect(SoundName.effect_fly2, true);
        // The fly moves between its start and x -500 every 2 s at a steady speed, forever, with a
        // looping buzz.
        this.m_Fly.DOAnchorPosX(-500, 2).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// 夹取肉片
    /// </summary>
    public void SetL4FishingRodWithMeat()
    {
        m_bUseRod = true;
        this.m_FishingRodWithMeat.enabled = true;
        // The rod, the dog and the fly all move down together over 2 s. At 2 s the moving dog is
        // replaced by the standing dog in the closed cage.
        DOTween.Sequence()
            .Insert(0, this.m_FishingRodWithMeat.rectTransform.DOAnchorPosY(-160, 2))
            .Insert(0, this.m_Dog.rectTransform.DOAnchorPosY(-160, 2))
            .Insert(0, this.m_Fly.DOAnchorPosY(-300, 2))
            .InsertCallback(2f, () => 
            {
                m_FishingRodWithMeat.enabled = false;
                m_Dog.gameObject.SetActive(false);
                m_DogStand.enabled = true;
                m_CageClose.enabled = true;
                m_CageOpen.enabled = false;
            });
    }

    public void SetL4WaterPipe()
    {
        this.m_Fly.gameObject.SetActive(false);
        SoundManager.Instance.StopEffectLoop();
        SoundManager.Instance.PlayEffect(SoundName.effect_penshui, true);
        // The standing dog is enabled only by the rod sequence, so this branch means the dog is
        // caged.
        if (this.m_DogStand.enabled)
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_shanyao);
            this.m_WaterEffect.SetActive(true);
            this.m_RoleS.SetActive(true);
            GetAchieve(0);
            Success(1, 1, 3);
        }
        else
        {
            DOTween.Sequence()
            .AppendCallback(() =>
            {
                m_Dog.gameObject.SetActive(false);
                m_RoleF.SetActive(true);
                m_DogMiss.enabled = true;
            })
            .Append(m_DogMiss.rectTransform.DOAnchorPosX(260, 0.5f))
            .Append(m_DogRun.rectTransform.DOAnchorPosX(-260f, 0.5f))
            .AppendCallback(() =>
            {
                m_RoleF.SetActive(false);
                m_RoleScared.SetActive(true);

                GetAchieve(1);
                Failed(0, 0, 2);
            });
        }
    }

    public void ClickDog()
    {
        if (!m_bUseRod)
            RolePoisoning();
    }

    public void SetL4Meat()
    {
        RolePoisoning();
    }

    public void RolePoisoning()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_aihao);

        // The close-to-dog pose shows for 0.5 s, then the poisoned pose for 0.5 s, and then the
        // level fails. A final 0.25 s tween rotates the poisoned image to 0°.
        DOTween.Sequence()
            .AppendCallback(() =>
            {
                m_RoleClosetoDog.enabled = true;
            })
            .AppendInterval(0.5f)
            .AppendCallback(() => 
            {
                m_RoleClosetoDog.enabled = false;
                m_RolePoisoning.enabled = true;
            })
            .AppendInterval(0.5f)
            .AppendCallback(() => 
            {
                GetAchieve(2);
                Failed(0, 0, 2);
            })
            .Append(m_RolePoisoning.GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, 0, 0), 0.25f));
    }
}
