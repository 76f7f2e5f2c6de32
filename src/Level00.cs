/*
 * A level in which a TV plays a timed exchange of chat bubbles until the player picks one of three
 * actions. OnOpen starts a looping sound and a sequence that pops two bubbles in and out. CloseTV
 * ends the level in success, and ChangeTV and Leave end it in failure. Each action grants its own
 * achievement and switches which of the three m_Role poses is visible.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level00 : LevelBase
{
    public GameObject[] m_Role;
    public Image[] m_Tvs;
    public RectTransform[] m_rtChats;
    private Sequence m_Tweener;
    public override void OnOpen()
    {
        base.OnOpen();
        m_Role[0].SetActive(false);
        m_Role[1].SetActive(true);
        m_Role[2].SetActive(false);

        SoundManager.Instance.PlayEffect(SoundName.effect_sp, true);

        m_rtChats[0].localScale = Vector3.zero;
        m_rtChats[1].localScale = Vector3.zero;
        // The timeline runs bubble 0 in (0.25 s) with its sound, a 2 s wait, bubble 1 in (0.25 s)
        // with its sound, 2 s, bubble 0 out, 2 s, bubble 1 out. That totals 0.25×4 + 2×3 = 7 s.
        m_Tweener = DOTween.Sequence().Append(m_rtChats[0].DOScale(Vector3.one, 0.25f)).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_mmsh);
        }).AppendInterval(2).Append(m_rtChats[1].DOScale(Vector3.one, 0.25f)).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_hmsh);
        }).AppendInterval(2).Append(m_rtChats[0].DOScale(Vector3.zero, 0.25f)).AppendInterval(2).Append(m_rtChats[1].DOScale(Vector3.zero, 0.25f));
    }

    public void CloseTV()
    {
        // The sequence is killed first so that none of its pending steps can grow a bubble again
        // after the bubbles are shrunk here.
        m_Tweener.Kill();
        m_rtChats[0].DOScale(Vector3.zero, 0.25f);
        m_rtChats[1].DOScale(Vector3.zero, 0.25f);
        m_Tvs[0].enabled = false;
        m_Tvs[1].enabled = false;
        SoundManager.Instance.StopEffect();
        // Stopping the loop as well ends the sound started with looping in OnOpen.
        SoundManager.Instance.StopEffectLoop();
        m_Role[0].SetActive(true);
        m_Role[1].SetActive(false);
        GetAchieve(0);
        Success(1, 1, 2);
    }

    public void ChangeTV()
    {
        m_Role[0].SetActive(false);
        m_Role[1].SetActive(true);
        m_Role[2].SetActive(false);
        SoundManager.Instance.PlayEffect(SoundName.effect_djatm);
        m_Tvs[0].enabled = true;
        m_Tvs[1].enabled = true;
        GetAchieve(1);
        Failed(0, 0, 4);
    }

    public void Leave()
    {
        m_Role[0].SetActive(false);
        m_Role[1].SetActive(false);
        m_Role[2].SetActive(true);
        m_Tweener.Kill();
        SoundManager.Instance.StopEffect();
        SoundManager.Instance.StopEffectLoop();

        SoundManager.Instance.PlayEffect(SoundName.effect_wohe);
        // After a 1 s wait, pose 2 slides to x = -1000 over 1 s while the fly sound plays. The
        // failure result opens 2 s after Leave.
        DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
        {
            m_Role[2].GetComponent<Image>().rectTransform.DOAnchorPosX(-1000, 1);
            SoundManager.Instance.PlayEffect(SoundName.effect_fly);
        });
        GetAchieve(2);
        Failed(0, 0, 2);
    }
}
