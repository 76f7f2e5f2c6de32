/*
 * Plays out level 2, where the role either studies or watches TV. OnOpen shows the think bubble
 * and, after about 5 s, turns the TV on unless the player has already acted. That timer, CloseTV
 * and GetL2Pen share the same turn-on steps. The flags m_SetPen and m_SetPenExhausted, together
 * with whether m_TVOpen is enabled, decide what each handler does. Giving the pen with the TV off
 * wins at once. Giving it with the TV on reports a failure, and CloseTV later calls Success
 * because m_SetPen is set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level02 : LevelBase
{
    //房间02
    public RectTransform m_RectThink;//想法
    public Image m_TVOpen;//电视机开启特效
    public Image m_RoleThink;//角色想法
    public GameObject m_RoleStudy;//角色学习
    public Image m_RoleStudyWithExhaustedPen;//使用没有墨了的笔学习中
    public Image m_RoleTurnAround;//看一场电视回来
    public Image m_RoleTurnAroundWithExhaustedPen;//拿着没有墨了的笔转身
    public GameObject m_RoleWatchTv;//观看电视
    /// <summary>
    /// The flicker loop that SetL2Pen builds when the pen is given with the TV on; CloseTV rewinds
    /// it.
    /// </summary>
    Sequence m_SeqRoleTurn;
    /// <summary>
    /// The OnOpen timer; CloseTV kills it when the player turns the TV on first.
    /// </summary>
    Sequence m_WaitTweener;
    bool m_SetPenExhausted;
    bool m_bGetL2PenNew;
    bool m_bGetL2Sharpener;
    bool m_SetPen;
    public override void OnOpen()
    {
        base.OnOpen();
        //角色想法中
        m_WaitTweener =
        DOTween.Sequence()
            .Append(m_RectThink.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack))
            .AppendInterval(5)
            .AppendCallback(() =>
            {
                // The bubble pops in over 0.25 s, so this check runs at 5.25 s. Any earlier pen,
                // exhausted pen or TV start cancels the automatic turn-on.
                if (m_SetPen || m_SetPenExhausted || m_TVOpen.enabled) return;
                m_RectThink.DOScale(Vector3.zero, 0.25f);//想法消失
                m_TVOpen.enabled = true;//电视开启表现开启
                SoundManager.Instance.StopEffect();
                SoundManager.Instance.PlayEffect(SoundName.effect_gundom00, 1, false);
                SoundManager.Instance.PlayEffect(SoundName.effect_sp, true);
                m_RoleThink.enabled = false;//角色想法屏蔽
                m_RoleWatchTv.SetActive(true);
            });
    }


    public void CloseTV()
    {
        SoundManager.Instance.StopEffect();
        SoundManager.Instance.StopEffectLoop();
        // While the exhausted-pen scene is running, this click only stops the sounds.
        if (m_SetPenExhausted) return;
        // A click while the TV is off turns it on. Killing m_WaitTweener stops the OnOpen timer
        // from repeating the same steps.
        if (!m_TVOpen.enabled)
        {
            m_RectThink.DOScale(Vector3.zero, 0.25f);//想法消失
            m_TVOpen.enabled = true;//电视开启表现开启
            m_RoleThink.enabled = false;
            m_RoleWatchTv.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_sp, true);
            SoundManager.Instance.PlayEffect(SoundName.effect_gundom00, 1, false);
            m_WindowGame.ClearPop();
            m_WaitTweener.Kill(false);
            return;
        }


        m_TVOpen.enabled = false;//电视开启表现结束
        m_RoleWatchTv.SetActive(false);
        m_RoleThink.enabled = true;
        m_RoleThink.raycastTarget = true;
        // The pen was given while the TV was on. Switching the TV off now rewinds the flicker
        // loop, shows the study pose and reports the win.
        if (m_SetPen)
        {
            m_RoleThink.enabled = false;
            m_RoleThink.raycastTarget = false;
            m_SeqRoleTurn.Rewind();
            m_RoleStudy.SetActive(true);
            m_RoleTurnAround.enabled = false;
            Success(1, 1, 2);
            GetAchieve(0);
        }

        m_WindowGame.ClearPop();
    }


    public void SetL2Pen()
    {
        SoundManager.Instance.StopEffectLoop();
        m_RectThink.DOScale(Vector3.zero, 0.25f);//想法消失
        m_SetPen = true;
        if (!m_TVOpen.enabled)
        {
            m_RoleThink.enabled = false;
            m_RoleTurnAround.enabled = false;
            m_RoleStudy.SetActive(true);
            Success(1, 1, 2);
            GetAchieve(0);
        }
        else
        {
            GetAchieve(2);
            Failed(0, 0, 5);
            m_RoleWatchTv.SetActive(false);
            // The study and turn-around poses swap every 0.5 s for 3 loops, 3 s in all. Then the
            // role goes back to the TV and the looping sound starts again.
            m_SeqRoleTurn =
             DOTween.Sequence()
             .AppendCallback(() =>
             {
                 m_RoleStudy.SetActive(true);
                 m_RoleTurnAround.enabled = false;
             })
             .AppendInterval(0.5f)
             .AppendCallback(() =>
             {
                 m_RoleStudy.SetActive(false);
                 m_RoleTurnAround.enabled = true;
             })
             .AppendInterval(0.5f)
             .SetLoops(3)
             .OnComplete(() =>
             {
                 m_RoleTurnAround.enabled = false;
                 m_RoleWatchTv.SetActive(true);
                 m_RoleStudy.SetActive(false);
                 SoundManager.Instance.PlayEffect(SoundName.effect_sp, true);
             });

        }
    }
    public void SetL2PenExhausted()
    {
        SoundManager.Instance.StopEffectLoop();
        // Grants an achievement but makes no Failed call. For the 3 s the flag is set, CloseTV and
        // the OnOpen timer do nothing; then the think bubble returns and the flag is cleared.
        GetAchieve(1);
        m_SetPenExhausted = true;
        m_RectThink.DOScale(Vector3.zero, 0.25f);//想法消失

        m_RoleThink.enabled = false;
        m_RoleWatchTv.SetActive(false);
        m_RoleStudyWithExhaustedPen.enabled = true;
        m_TVOpen.enabled = false;
        DOTween.Sequence()
       .AppendInterval(3)
       .AppendCallback(() =>
       {
           m_RoleThink.enabled = true;
           m_RoleThink.raycastTarget = true;
           m_RectThink.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack);
           m_RoleStudyWithExhaustedPen.enabled = false;
           m_SetPenExhausted = false;
       });
    }
    public void GetL2PenNew()
    {
        m_bGetL2PenNew = true;
        GetL2Pen();
    }
    public void GetL2Sharpener()
    {
        m_bGetL2Sharpener = true;
        GetL2Pen();
    }
    private void GetL2Pen()
    {
        // Both items are needed, in either order, and nothing happens while the role is already
        // watching TV. The steps match the turn-on done by the OnOpen timer.
        if (m_bGetL2PenNew && m_bGetL2Sharpener && !m_RoleWatchTv.activeSelf)
        {

            m_RectThink.DOScale(Vector3.zero, 0.25f);//想法消失
            m_TVOpen.enabled = true;//电视开启表现开启

            SoundManager.Instance.StopEffect();
            SoundManager.Instance.PlayEffect(SoundName.effect_gundom00, 1, false);
            SoundManager.Instance.PlayEffect(SoundName.effect_sp,true);

            m_RoleThink.enabled = false;
            m_RoleWatchTv.SetActive(true);
        }
    }
}
