/*
 * Runs a level in which the role falls asleep on a timer and the player must act before a fail
 * timer runs out. Sleep is the shared timer. It shows the sleeping pose and a looping bubble, and
 * when failDelay is above 0 it arms a fail callback. Tea sets m_bUseTea, which makes any pending
 * sleep or fail callback return early. Scissors1 and milk wake the role and restart Sleep with
 * shorter delays, while Scissors2 fails the level at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level03 : LevelBase
{
    public GameObject m_RoleStudy;
    public GameObject m_RoleSleep;
    public Image m_RoleHead;
    public Image m_Bubble;
    public Image m_BubbleBroken1;
    public Image m_BubbleBroken2;
    public Image m_RoleDrink;
    public Image m_HandMilk;
    public Image m_HandTea;
    public Image m_RoleSleepOnDesk;

    public Image m_RoleHit1;
    public Image m_RoleHit2;

    Sequence m_SeqSleep;
    Sequence m_SeqBubble;
    bool m_bUseTea;

    public override void OnOpen()
    {
        base.OnOpen();
        // Sleep after 2 s, then fail 26 s later unless tea is used first.
        Sleep(2, 26);

    }

    /// <summary>
    /// Puts the role to sleep after delay seconds; when failDelay is above 0 the level fails failDelay
    /// seconds later. Only the delay timer is cancelled by a later call, not the failDelay one.
    /// </summary>
    void Sleep(float delay, float failDelay = 0)
    {
        // Pausing the previous sequence stops its callback from firing, so only the newest delay
        // puts the role to sleep.
        if (this.m_SeqSleep != null)
            this.m_SeqSleep.Pause();
        this.m_SeqSleep = DOTween.Sequence().AppendInterval(delay).AppendCallback(() =>
        {
            if (this.m_bUseTea)
                return;
            SoundManager.Instance.PlayEffect(SoundName.effect_sleep, true);
            m_RoleStudy.SetActive(false);
            m_RoleSleep.SetActive(true);
            m_Bubble.enabled = true;

            // The head bob and bubble swell are built once and loop forever as a yoyo. Later
            // sleeps resume the same sequence.
            if (m_SeqBubble == null)
            {
                m_SeqBubble = DOTween.Sequence()
                    .Insert(0, m_RoleHead.rectTransform.DOAnchorPosY(132, 1))
                    .Insert(0, m_Bubble.rectTransform.DOScale(Vector3.one, 1))
                    .SetLoops(-1, LoopType.Yoyo);
            }
            else
            {
                m_SeqBubble.Play();
            }
            

            if (failDelay > 0)
            {
                DOTween.Sequence().AppendInterval(failDelay).AppendCallback(() =>
                {
                    if (this.m_bUseTea)
                        return;
                    m_Bubble.enabled = false;
                    // Rewind puts the head and the bubble back where they started before the desk
                    // pose is shown.
                    this.m_SeqBubble.Rewind();
                    m_RoleSleep.SetActive(false);
                    m_RoleSleepOnDesk.enabled = true;
                    Failed(0, 0, 3);
                });
            }

        });
    }

    public void SetL3Scissors1()
    {
        // The looping sleep sound stops and the bubble freezes before it pops.
        SoundManager.Instance.StopEffectLoop();
        SoundManager.Instance.PlayEffect(SoundName.effect_bubbleBroken);
        m_SeqBubble.Pause();
        // The bubble pops in three 0.25 s frames: whole, broken 1, broken 2.
        DOTween.Sequence()
            .AppendInterval(0.25f)
            .AppendCallback(() =>
            {
                m_Bubble.enabled = false;

                m_BubbleBroken1.enabled = true;

            })
            .AppendInterval(0.25f)
            .AppendCallback(() =>
            {
                m_BubbleBroken1.enabled = false;

                m_BubbleBroken2.enabled = true;

            })
            .AppendInterval(0.25f)
            .AppendCallback(() =>
            {
                m_BubbleBroken2.enabled = false;
                m_RoleSleep.SetActive(false);
                m_RoleStudy.SetActive(true);
                // The role sleeps again after 6 s and fails 2 s after that, unless tea is used in
                // time.
                Sleep(6, 2);
            });
    }

    public void SetL3CupTea()
    {
        // This flag makes every pending sleep or fail callback return early.
        this.m_bUseTea = true;
        GetAchieve(0);
        Success(1, 1, 4);
        SoundManager.Instance.PlayEffect(SoundName.effect_cola);
        m_RoleStudy.SetActive(false);
        m_RoleDrink.enabled = true;
        m_HandTea.enabled = true;
        DOTween.Sequence().AppendInterval(2).AppendCallback(() =>
        {
            m_RoleStudy.SetActive(true);
            m_RoleDrink.enabled = false;
            m_HandTea.enabled = false;

        });
    }

    public void SetL3CupMilk()
    {
        GetAchieve(2);
        SoundManager.Instance.PlayEffect(SoundName.effect_cola);
       
        DOTween.Sequence()
            .AppendCallback(() =>
            {
                m_RoleStudy.SetActive(false);
                m_RoleDrink.enabled = true;
                m_HandMilk.enabled = true;
            })
            .AppendInterval(1)
            .AppendCallback(() =>
            {
                m_RoleDrink.enabled = false;
                m_HandMilk.enabled = false;
                m_RoleStudy.SetActive(true);
                // With a delay of 0, the role falls back asleep as soon as the drink ends, leaving
                // 2 s before the level fails.
                Sleep(0, 2);
            });
    }

    public void SetL3Scissors2()
    {
        GetAchieve(1);
        // Failure is called right away, before the two hit frames 0.5 s apart play.
        Failed(0, 0, 2.5f);

        SoundManager.Instance.StopEffectLoop();
        DOTween.Sequence()
            .AppendCallback(() => 
            {
                m_SeqBubble.Rewind();
                m_RoleSleep.SetActive(false);
                
                m_RoleHit1.enabled = true;
            })
            .AppendInterval(.5f)
            .AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_hitBody);
                SoundManager.Instance.PlayEffect(SoundName.effect_hit2);
                m_RoleHit1.enabled = false;
                m_RoleHit2.enabled = true;
            });
    }
}
