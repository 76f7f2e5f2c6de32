/*
 * Plays a level's scripted outcomes. Public setters record which answers the angel and devil
 * handed in and which of them was taken, and ChangePosition chooses an outcome from those flags.
 * Two correct answers run CorrectResult, which fails the level after ten seconds unless a wand
 * setter has set m_bSetWand first. Two wrong answers, a wrong wand, or the wand turning into
 * either character play a losing slide, then shrink the think symbol, grant an achievement and
 * call WatchTV. SetL12WandCorrect is the one path here that calls Success.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 第12关
/// </summary>
public class Level012 : LevelBase
{
    //---------------------------------------------
    // Unity中赋值组件
    public Image m_imgRoleAngleChanged; // 调换座位的女生
    public Image m_imgRoleDevilChanged; // 调换座位的魔鬼
    public RectTransform m_rtRoleAngel; // 女天使
    public RectTransform m_rtEffects; // 渲染位

    public RectTransform m_rtDevilEffect;  // 发光效果--魔鬼
    public RectTransform m_rtAngelEffect;  // 发光效果--天使
    public GameObject m_goGirlEffect;  // 发光效果--女孩
    public GameObject m_goDevilvsAngelEffcet;     // 结果显示区--天使to魔鬼
    public GameObject m_goDevilvsGirlEffcet;      // 结果显示区--魔鬼to女孩

    public GameObject m_goRoleStudy;    // 女学生在学习
    public GameObject m_goRoleWatchTv;  // 女学生看视频

    public GameObject m_goTVOpen;       // 扫码--电视细节

    public RectTransform m_rtThink;     // 思考符号


    //---------------------------------------------
    // 关卡逻辑
    private bool m_bSetWand;    // 是否得到飞马棒
    /// <summary>
    /// The answer and pick flags below are only ever set to true in this class, so ChangePosition
    /// sees them build up over successive calls and never reset.
    /// </summary>
    private bool m_bAngelCorrect;   // 天使是否交了正确的作业
    private bool m_bDevilCorrect;   // 魔鬼是否交了正确的作业
    private bool m_bAngelWrong;   // 天使是否交了错误的作业
    private bool m_bDevilWrong;   // 魔鬼是否交了错误的作业
    private bool m_bGetAngel;   // 得到天使
    private bool m_bGetDevil;   // 得到魔鬼


    // 获得天使
    public void GetL12RoleAngel()
    {
        // 停掉选择中的发光效果
        m_goDevilvsAngelEffcet.SetActive(false);

        // No outcome is checked here; the flag is read by ChangePosition the next time an answer
        // setter runs.
        m_bGetAngel = true;
    }

    // 获得魔鬼
    public void GetL12RoleDevil()
    {
        // 停掉选择中的发光效果
        m_goDevilvsAngelEffcet.SetActive(false);

        m_bGetDevil = true;
    }

    // 设置天使交了错答案
    public void SetL12RoleAngelWrong()
    {
        m_bAngelWrong = true;

        // 检查天使位置
        ChangePosition();
    }

    // 设置魔鬼交了错答案
    public void SetL12RoleDevilWrong()
    {
        m_bDevilWrong = true;

        // 检查天使位置
        ChangePosition();
    }

    // 设置天使交了对的案
    public void SetL12RoleAngelCorrect()
    {
        m_bAngelCorrect = true;

        // 检查天使位置
        ChangePosition();
    }

    // 设置魔鬼交了对的答案
    public void SetL12RoleDevilCorrect()
    {
        m_bDevilCorrect = true;

        // 检查天使位置
        ChangePosition();
    }

    // 改变位置
    public void ChangePosition()
    {
        
        // Branches are tested in order, so both-correct wins over both-wrong. Mixed answers, such
        // as angel correct and devil wrong, skip both and reach the third branch.
        if (m_bAngelCorrect && m_bDevilCorrect)
        {
            // Turning raycastTarget on lets the two swapped images receive clicks from now on.
            m_imgRoleAngleChanged.raycastTarget = true;
            m_imgRoleDevilChanged.raycastTarget = true;

            // 天使魔鬼位置在一起
            CorrectResult();
        }
        else if (m_bAngelWrong && m_bDevilWrong)
        {
            // Timeline: WrongResult(2) starts at 0 s; after 3 s the think symbol shrinks for 0.25
            // s; at about 3.5 s achievement 1 and WatchTV run.
            Sequence seqTemp = DOTween.Sequence();
            seqTemp.AppendCallback(() => { WrongResult(2); });
            seqTemp.AppendInterval(3);

            seqTemp.Append(m_rtThink.DOScale(Vector3.zero, 0.25f));
            seqTemp.AppendInterval(0.25f);
            seqTemp.AppendCallback(() => 
            {
                GetAchieve(1);
                WatchTV();
            });
        }
        else if (m_bGetDevil && !m_bGetAngel || !m_bGetDevil && m_bGetAngel)
        {
            m_goDevilvsAngelEffcet.SetActive(true);
        }
    }

    // 黑白捣量--交对了
    public void CorrectResult()
    {
        // 调方向
        m_rtAngelEffect.localScale = new Vector3(-1, 1, 0);
        m_rtDevilEffect.localScale = new Vector3(-1, 1, 0);

        // 显示结果
        m_goDevilvsAngelEffcet.SetActive(true);

        Sequence seqTemp = DOTween.Sequence();
        // The 10-second wait is the window for a wand setter. If m_bSetWand is true by then, the
        // callback returns and no failure plays.
        seqTemp.AppendInterval(10);
        seqTemp.AppendCallback(() =>
        {
            if(m_bSetWand)
            {
                return;
            }

            m_rtEffects.DOAnchorPosX(-300, 2);

            // 魔鬼眨眨眼
            m_imgRoleAngleChanged.rectTransform.DOLocalRotate(new Vector3(0, 0, 20), 0.5f);
            m_imgRoleAngleChanged.rectTransform.DOAnchorPosX(-240, 2);

            Failed(0, 0, 2);
        });
    }

    // 黑白捣量--交错了
    public void WrongResult(float t)
    {
        // Failed gets t + 4 as its third argument, so it grows with the slide length: 6 for
        // WrongResult(2) and 8 for WrongResult(4).
        Failed(0, 0, t + 4);

        m_goDevilvsAngelEffcet.SetActive(true);

        // At 1 s the effects slide to x 300 over t and the angel tilts; at 2 s the angel moves to
        // x 240 over t.
        Sequence seqTemp = DOTween.Sequence();
        seqTemp.AppendInterval(1);
        seqTemp.AppendCallback(() =>
        {
            m_rtEffects.DOAnchorPosX(300, t);

            // 魔鬼眨眨眼
            m_rtRoleAngel.DOLocalRotate(new Vector3(0, 0, -20), 0.5f);

            
        });
        seqTemp.AppendInterval(1);
        seqTemp.AppendCallback(() =>
        {
            m_rtRoleAngel.DOAnchorPosX(240, t);
        });
    }

    // 飞马棒--交对了
    public void SetL12WandCorrect()
    {
        // 播放飞马咒语
        SoundManager.Instance.PlayEffect(SoundName.effect_mfsn2);

        // Setting this makes the pending CorrectResult callback return early, so its failure never
        // plays.
        m_bSetWand = true;

        // 播放特效
        GetAchieve(0);
        Success(1, 1, 6f);

        m_goDevilvsAngelEffcet.SetActive(false);
        m_goDevilvsGirlEffcet.SetActive(true);

        m_rtEffects.DOAnchorPosX(300, 4);
        m_rtAngelEffect.gameObject.SetActive(false);
        m_goGirlEffect.SetActive(true);

        // 魔鬼眨眨眼
        m_imgRoleDevilChanged.rectTransform.DOLocalRotate(new Vector3(0, 0, -20), 0.5f);
        m_imgRoleDevilChanged.rectTransform.DOAnchorPosX(240, 4).OnComplete(() => 
        {
            m_rtThink.DOScale(Vector3.zero, 0.25f);
          
        });

    }

    // 飞马棒--交错了
    public void SetL12WandWrong()
    {
        m_bSetWand = true;
        Failed(0, 0, 5);

        // At 0 s the effects slide left and the girl tilts and moves; at 2 s the think symbol
        // shrinks; at 2.5 s achievement 1 and WatchTV run.
        Sequence seqTemp = DOTween.Sequence();
        seqTemp.AppendCallback(() =>
        {
            m_rtEffects.DOAnchorPosX(-300, 2);

            // 魔鬼眨眨眼
            m_imgRoleAngleChanged.rectTransform.DOLocalRotate(new Vector3(0, 0, 20), 0.5f);
            m_imgRoleAngleChanged.rectTransform.DOAnchorPosX(-240, 2);
        });
        seqTemp.AppendInterval(2);
        seqTemp.Append(m_rtThink.DOScale(Vector3.zero, 0.25f));
        seqTemp.AppendInterval(0.25f);
        seqTemp.AppendCallback(() =>
        {
            GetAchieve(1);
            WatchTV();
        });

    }

    // 飞马棒变魔鬼
    public void SetL12WandToDevil()
    {
        Sequence seqTemp = DOTween.Sequence();
        seqTemp.AppendCallback(() => { WrongResult(2); });
        seqTemp.AppendInterval(3);

        seqTemp.Append(m_rtThink.DOScale(Vector3.zero, 0.25f));
        seqTemp.AppendInterval(0.25f);
        seqTemp.AppendCallback(() =>
        {
            GetAchieve(1);
            WatchTV();
        });
    }

    // 飞马棒变天使
    public void SetL12WandToAngel()
    {
        Sequence seqTemp = DOTween.Sequence();
        // This follows the same pattern as SetL12WandToDevil, but t is 4, so the wait grows to 5 s
        // to cover the longer slides, and achievement 2 is granted.
        seqTemp.AppendCallback(() => { WrongResult(4); });
        seqTemp.AppendInterval(5);

        seqTemp.Append(m_rtThink.DOScale(Vector3.zero, 0.25f));
        seqTemp.AppendInterval(0.25f);
        seqTemp.AppendCallback(() =>
        {
            GetAchieve(2);
            WatchTV();
        });
    }


    //---------------------------------------------
    // 后面动画
    private void WatchTV()
    {
        // Swaps the studying figure for the TV-watching one and shows the TV detail.
        SoundManager.Instance.PlayEffect(SoundName.effect_mfsn);

        m_goRoleStudy.SetActive(false);
        m_goRoleWatchTv.SetActive(true);

        // 扫码
        m_goTVOpen.SetActive(true);
    }
}
