/*
 * Runs one puzzle level made of tweened animations. Each public action plays a timed DOTween
 * sequence that swaps which role and prop objects are visible, and ends the level with GetAchieve
 * plus Success or Failed. While the dog and phone sequences run, the shared loading background's
 * raycastTarget is turned on to block input, and it is turned off again in the sequence's last
 * callback. In Update, Shake counts alternating device tilts while m_RoomIndex is 3. After four
 * tilts, DropItem drops the item once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level024 : LevelBase
{
    public Image m_RoleJump;
    public Image m_DropItem;
    public GameObject m_goPhone;
    public GameObject[] m_goGame;
    public GameObject m_goRoleGame;
    public GameObject m_goRoleScared;
    public GameObject m_goRolePhone;
    public GameObject[] m_goRoleStudy;
    public GameObject m_goDogBite;
    public RectTransform m_rtDogBiteHead;
    public RectTransform m_rtDogRun;
    public RectTransform[] m_rtChat;

    /// <summary>
    /// Starts at 0, so the first counted tilt must be upward (y &gt; 0.5). Each counted tilt flips
    /// it between 1 and -1.
    /// </summary>
    int m_ShakeDirection;
    int m_ShakeCount;
    /// <summary>
    /// DropItem clears this, so the drop can happen only once.
    /// </summary>
    bool m_ShakeAble = true;

    Tweener m_JumpTweener;

    public override void OnOpen()
    {
        base.OnOpen();

        // The image rises to y 180 in 0.25 s and yoyos back, 0.5 s in all. Auto-kill is off so
        // JumpClick can replay the same tweener, and Pause keeps it from playing on open. The
        // image is shown only while the jump plays.
        this.m_JumpTweener = m_RoleJump.rectTransform.DOAnchorPosY(180, 0.25f).SetLoops(2, LoopType.Yoyo)
            .OnPlay(() => { m_RoleJump.enabled = true; })
            .OnComplete(() => { m_RoleJump.enabled = false; })
            .SetAutoKill(false).Pause();
        SoundManager.Instance.PlayEffect(SoundName.effect_csys);
    }

    public void SetL24Dog()
    {
        UIRoot.Instance.m_LoadingBG.raycastTarget = true;
        SoundManager.Instance.StopEffect();
        SoundManager.Instance.PlayEffect(SoundName.effect_wang1);

        this.m_rtDogRun.gameObject.SetActive(true);
        // The dog reaches x 590 in 0.5 s. The bite head then tilts to -10° and back in another 0.5
        // s before the last callback runs.
        DOTween.Sequence()
            .Append(this.m_rtDogRun.DOAnchorPosX(590, 0.5f))
            .AppendCallback(() =>
            {
                this.m_rtDogRun.gameObject.SetActive(false);
                this.m_goDogBite.SetActive(true);
                SoundManager.Instance.PlayEffect(SoundName.effect_dui);

                // The bite swaps game object 0 for game object 1 partway through the sequence.
                this.m_goGame[0].SetActive(false);
                this.m_goGame[1].SetActive(true);
            })
            .Append(this.m_rtDogBiteHead.DORotate(new Vector3(0, 0, -10), 0.25f).SetLoops(2, LoopType.Yoyo))
            .AppendCallback(() =>
            {
                this.m_goDogBite.SetActive(false);
                this.m_rtDogRun.gameObject.SetActive(true);
                // An x scale of -1 mirrors the dog so it runs back the other way. This return run
                // is a separate tween, so the sequence ends without waiting for it.
                this.m_rtDogRun.localScale = new Vector3(-1, 1, 1);
                this.m_rtDogRun.DOAnchorPosX(900, 0.5f).OnComplete(() =>
                {
                    this.m_rtDogRun.gameObject.SetActive(false);
                });

                this.m_goRoleGame.SetActive(false);
                this.m_goRoleScared.SetActive(true);
                // Input stays blocked until the bite is over.
                UIRoot.Instance.m_LoadingBG.raycastTarget = false;
            });
    }

    public void SetL24Spinach()
    {
        SoundManager.Instance.StopEffect();

        GetAchieve(0);
        // The role swaps from study pose 1 to pose 2 after 1 s, while the success flow started
        // here runs.
        Success(1, 1, 4);

        this.m_goRoleStudy[1].SetActive(true);
        SoundManager.Instance.PlayEffect(SoundName.effect_laugh2);

        DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
        {
            this.m_goRoleStudy[1].SetActive(false);
            this.m_goRoleStudy[2].SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_deep);
        });
    }

    public void SetL24Tape()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_csys);
        GetAchieve(1);
        Failed(0, 0, 2);
    }

    public void SetL24Number()
    {
        SoundManager.Instance.StopEffect();
        // As in SetL24Dog, the raycast block is lifted at the end of Number's sequence.
        UIRoot.Instance.m_LoadingBG.raycastTarget = true;
        // Only the first active pose is used, checked in this order: game, study, scared. The csys
        // effect plays only for the game pose.
        if (m_goRoleGame.activeSelf)
        {
            Number(m_goRoleGame);
            SoundManager.Instance.PlayEffect(SoundName.effect_csys);
        }
        else if (m_goRoleStudy[0].activeSelf)
            Number(m_goRoleStudy[0]);
        else if (m_goRoleScared.activeSelf)
            Number(m_goRoleScared);
    }

    /// <summary>
    /// Hides the given pose and shows chat bubble 0, then bubble 1, taking 0.5 + 0.25 + 1 + 0.25 +
    /// 0.25 + 1 + 0.25 = 3.5 s. After that it restores the same pose, swaps the phone objects and
    /// unblocks input.
    /// </summary>
    void Number(GameObject go)
    {
        go.SetActive(false);
        DOTween.Sequence()
            .AppendInterval(0.5f)
            .Append(this.m_rtChat[0].DOScale(Vector3.one, 0.25f))
            .AppendInterval(1)
            .Append(this.m_rtChat[0].DOScale(Vector3.zero, 0.25f))
            .Append(this.m_rtChat[1].DOScale(Vector3.one, 0.25f))
            .AppendInterval(1)
            .Append(this.m_rtChat[1].DOScale(Vector3.zero, 0.25f))
            .AppendCallback(() =>
            {
                GetAchieve(2);
                m_goPhone.SetActive(true);
                m_goRolePhone.SetActive(false);
                go.SetActive(true);
                UIRoot.Instance.m_LoadingBG.raycastTarget = false;
            });
    }

    void Shake()
    {
        if (!m_ShakeAble)
            return;

        // Tilts are counted only while room 3 is shown.
        if (this.m_RoomIndex != 3)
            return;
        if (m_ShakeDirection == 1)
        {
            // A tilt counts only when the y acceleration crosses past ±0.5 in the direction
            // opposite the last one. For example: up (1), down (2), up (3), down (4), and then the
            // item drops.
            if (Input.acceleration.y < -0.5f)
            {
                m_ShakeCount++;
                m_ShakeDirection = -1;
            }
        }
        else
        {
            if (Input.acceleration.y > 0.5f)
            {
                m_ShakeCount++;
                m_ShakeDirection = 1;
            }
        }
        if (m_ShakeCount >= 4)
        {
            DropItem();
        }
    }

    /// <summary>
    /// 蹦蹦跳跳
    /// </summary>
    public void JumpClick()
    {
        if (this.m_JumpTweener.IsPlaying())
        {
            // If a jump is already running it keeps going forward. Otherwise Restart replays it
            // from the start, because the tweener was never killed.
            this.m_JumpTweener.PlayForward();
        }
        else
        {
            this.m_JumpTweener.Restart(true);
        }
    }

    public void DropItem()
    {
        m_ShakeAble = false;

        // The item spins a full turn while it falls to y -150 with an accelerating ease. Both
        // tweens take 1 s.
        m_DropItem.rectTransform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        m_DropItem.rectTransform.DOAnchorPosY(-150, 1).SetEase(Ease.InExpo).OnComplete(() =>
        {
            // The item can be clicked only after it lands.
            m_DropItem.raycastTarget = true;
        });
        this.m_StepNow = 3;
    }

    private void Update()
    {
        Shake();
    }
}
