/*
 * Plays out level 18 as timed scenes. Each public handler reacts to one player action: it switches
 * which role and NeZha objects are active, animates RectTransforms with DOTween sequences, and
 * reports Success or Failed along with GetAchieve. OnOpen hides NeZha and the think bubble by
 * scale so that OnClickTVOpen can grow them in later. SetL18QQQ and SetL18FHL are the two solution
 * steps. Each sets its own flag and calls Correct, which plays the win scene once both flags are
 * true, in either order. The other handlers are wrong choices that each play a failure scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level018 : LevelBase
{

    public GameObject m_goRoleStudy;
    public GameObject m_goRoleDizzy;
    public GameObject m_goRoleSleepOnDesk;
    public GameObject m_goRoleScared;
    public GameObject m_goRolePraise;
    public GameObject m_goRoleSixHand;
    public GameObject m_goRoleStudySixHand;

    public RectTransform m_rtNeZha;
    public GameObject m_goNeZhaCry;
    public RectTransform m_rtNezhaSixHand;
    public RectTransform m_rtNezhaSad;
    public RectTransform m_rtNezhaThink;
    public GameObject m_goTvOpen;//没开
    public GameObject m_goTvOpen2;//开了后 

    public RectTransform m_rtThinkQQQ;
    public RectTransform m_rtThinkFHL;

    /// <summary>
    /// Set by SetL18QQQ and SetL18FHL; Correct needs both to be true.
    /// </summary>
    bool m_bSetL18QQQ;
    bool m_bSetL18FHL;

    public override void OnOpen()
    {
        base.OnOpen();
        // These are set to zero scale rather than made inactive, so OnClickTVOpen can grow them
        // with DOScale.
        m_rtNeZha.localScale = Vector3.zero;
        m_rtNezhaThink.localScale = Vector3.zero;
    }
    //上班
    public void OnClickWork()
    {
        GetAchieve(1);
        Failed(0, 0, 5);
        // The failure is reported at once; the dizzy pose appears at 2 s and the sleep pose at 3.5
        // s.
        DOTween.Sequence().AppendInterval(2f).AppendCallback(() =>
        {
            m_goRoleStudy.SetActive(false);
            m_goRoleDizzy.SetActive(true);
        }).AppendInterval(1.5f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_yun, 1f, false);
            m_goRoleDizzy.SetActive(false);
            m_goRoleSleepOnDesk.SetActive(true);
        });

    }

    public void OnClickTVOpen()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_dui, 1f, false);
        // Both inserts start at 0, so NeZha grows and moves to (580, 30) together. The callback
        // follows at 1 s, and the think bubble starts growing at 1.5 s.
        DOTween.Sequence().Insert(0, m_rtNeZha.DOScale(Vector3.one, 1)).Insert(0, m_rtNeZha.DOAnchorPos(new Vector2(580, 30), 1)).AppendCallback(() =>
        {
            m_rtNeZha.gameObject.SetActive(false);
            m_goNeZhaCry.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_cry, 1, false);
        }).AppendInterval(0.50f).Append(m_rtNezhaThink.DOScale(Vector3.one, 0.25f));
    }

    //胶水涂在键盘上
    public void SetL18QQQGluedWrong()
    {
        GetAchieve(2);
        Failed(0, 0, 3);
        m_rtNezhaThink.DOScale(Vector3.zero, 0.25f);
        // Starting 1 s after the failure, the sad NeZha flies to (380, 345) while shrinking to
        // nothing.
        DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
         {
             m_rtNezhaSad.DOAnchorPos(new Vector2(380, 345), 1);
             m_rtNezhaSad.DOScale(Vector3.zero, 1);

         });
 
    }
    //设置胶水
    public void SetL18QQQGlued()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_fan, 1, false);
        DOTween.Sequence().AppendInterval(1).AppendCallback(()=> {
            SoundManager.Instance.StopEffect();
        });
    }

    //拍对键盘
    public void SetL18QQQ()
    {
        m_bSetL18QQQ = true;
        m_rtThinkQQQ.gameObject.SetActive(false);
        // Only the other bubble remains, so its x is set to 0 and its y is kept.
        m_rtThinkFHL.anchoredPosition = new Vector2(0, m_rtThinkFHL.anchoredPosition.y);
        Correct();
    }

    //开风扇
    public void SetL18FHL()
    {
        m_bSetL18FHL = true;
        m_rtThinkFHL.gameObject.SetActive(false);
        // Same as SetL18QQQ with the two bubbles swapped.
        m_rtThinkQQQ.anchoredPosition = new Vector2(0, m_rtThinkQQQ.anchoredPosition.y);
        Correct();
    }

    public void Correct()
    {
        if (m_bSetL18QQQ && m_bSetL18FHL)
        {
            GetAchieve(0);
            Success(1, 1, 6);
            // Timeline: the poses swap at 0 s. At 2 s the six-hand NeZha flies to (380, 345) and
            // shrinks over 1 s; the TV switches to its second object when that shrink ends at 3 s.
            // At 4 s the final study pose appears.
            DOTween.Sequence().AppendCallback(()=> {
                m_goRoleScared.SetActive(false);
                m_goRolePraise.SetActive(true);
                m_rtNezhaThink.DOScale(Vector3.zero, 0.25f);
                m_goNeZhaCry.SetActive(false);
                m_rtNezhaSixHand.gameObject.SetActive(true);
            }).AppendInterval(2).AppendCallback(()=>{
                m_rtNezhaSixHand.DOAnchorPos(new Vector2(380, 345), 1);
                m_rtNezhaSixHand.DOScale(Vector3.zero, 1).OnComplete(()=> {
                    m_goTvOpen.SetActive(false);
                    m_goTvOpen2.SetActive(true);
                });
                m_goRolePraise.SetActive(false);
                m_goRoleSixHand.SetActive(true);
                SoundManager.Instance.PlayEffect(SoundName.effect_wohe, 1, false);
            }).AppendInterval(2).AppendCallback(()=> {
                m_goTvOpen.SetActive(false);
                m_goRoleSixHand.SetActive(false);
                m_goRoleStudySixHand.SetActive(true);
                SoundManager.Instance.PlayEffect(SoundName.effect_wohe, 1,false);
            });
        }
    }

}
