/*
 * Plays out level 19 around a black hole that spins and grows once the player reaches room 3.
 * Update starts this on the first frame m_RoomIndex is 3. It starts a looping rotation, a grow
 * tween and a deadline sequence kept in m_seqBlackHole, which fails the level after m_intFailTime1
 * seconds. Each handler pauses that deadline before playing its own outcome, so the player's
 * choice takes the place of the timeout. m_bSetThings records that something has been thrown into
 * the hole. SetL19Plunger wins only when it is set, and once it is set OnClickBlackHole does
 * nothing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level019 : LevelBase
{
    public GameObject m_goRoleStudy;
    public GameObject m_goRolePhone;
    public RectTransform m_rtRoleStomachache;
    public RectTransform m_rtRoleScared;
    public GameObject m_goRoleScaredBoom;

    public RectTransform m_rtBlackHoleRotate;
    public RectTransform m_rtBlackHoleScale;
    public Image m_imgCloud;

    public RectTransform m_rtPlunger;
    public RectTransform m_rtSixHedan;
    public RectTransform m_rtPotato;
    public RectTransform m_rtSalt;
    public RectTransform m_rtTomato;

    public RectTransform m_rtThinkTakeout;
    public RectTransform m_rtThinkDrink;

    /// <summary>
    /// Seconds until the deadline started in Update fails the level; it is also how long the hole
    /// takes to grow to scale 3.
    /// </summary>
    public int m_intFailTime1;
    /// <summary>
    /// Seconds of the second deadline, which SetL19TakeoutToHole starts once the food has flown
    /// out.
    /// </summary>
    public int m_intFailTime2;
    public int m_intFailTime3;

    /// <summary>
    /// Makes the room-3 setup in Update run only once.
    /// </summary>
    bool m_bScared;
    /// <summary>
    /// Set when the takeout or the six-hedan goes into the hole; read by SetL19Plunger and
    /// OnClickBlackHole.
    /// </summary>
    bool m_bSetThings;

    Sequence m_seqBlackHole;
    Tweener m_twHoleScale;
    Tweener m_tHoleRotate;
    /// <summary>
    /// A full 360 degree turn on z, used with FastBeyond360 so each spin
    /// makes a full turn.
    /// </summary>
    Vector3 m_v3FullTurn = new Vector3(0, 0, 360);
    public override void OnOpen()
    {
        base.OnOpen();
        // The loading background stays a raycast target during the 1 s switch from the phone pose
        // to the study pose, and the callback turns this off.
        UIRoot.Instance.m_LoadingBG.raycastTarget = true;
        SoundManager.Instance.PlayEffect(SoundName.effect_hmsh, 1, false);
        DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
        {
            m_goRolePhone.SetActive(false);
            m_goRoleStudy.SetActive(true);
            m_rtThinkTakeout.DOScale(Vector3.one, 0.25f);
            UIRoot.Instance.m_LoadingBG.raycastTarget = false;
        });
    }


    //搋子
    public void SetL19Plunger()
    {
        // If nothing has been thrown in, the plunger counts as a click on the hole, and
        // OnClickBlackHole runs its failure because m_bSetThings is false.
        if (m_bSetThings)
        {
            GetAchieve(0);
            Success(2, 2, 3);
            m_seqBlackHole.Pause();
            m_tHoleRotate.Pause();
            m_rtPlunger.gameObject.SetActive(true);
            // The plunger slides to x 1420 over 1 s. The hole starts moving at 0.2 s and reaches x
            // 1500 over 0.8 s, so both stop at 1 s.
            DOTween.Sequence().Insert(0, m_rtPlunger.DOAnchorPosX(1420, 1)).Insert(0.2f, m_rtBlackHoleScale.DOAnchorPosX(1500, 0.8f));
        }
        else
        {
            OnClickBlackHole();
        }
    }

    //六合弹
    public void SetL19SixHedanToHole()
    {
        m_seqBlackHole.Pause();
        Failed(0, 0, 5);
        // Here the squash targets are absolute scale values, unlike the takeout path. After the
        // squash, the six-hedan spins to 450 degrees while flying to (1020, -200).
        DOTween.Sequence().Append(m_rtBlackHoleScale.DOScaleY(0.5f, 0.25f)).Append(m_rtBlackHoleScale.DOScaleY(1.5f, 0.25f)).Append(m_rtBlackHoleScale.DOScaleY(0.5f, 0.25f)).Append(m_rtBlackHoleScale.DOScaleY(1.5f, 0.25f)).AppendCallback(()=> {
            SoundManager.Instance.PlayEffect(SoundName.effect_fly, 1, false);
            m_rtSixHedan.DOScale(Vector3.one, 1);
            m_rtSixHedan.DORotate(new Vector3(0, 0, 450), 1, RotateMode.FastBeyond360);
            m_rtSixHedan.DOAnchorPos(new Vector2(1020, -200), 1).OnComplete(()=> {
                m_rtSixHedan.gameObject.SetActive(false);

                SoundManager.Instance.PlayEffect(SoundName.effect_hedan2, 1, false);
                m_imgCloud.gameObject.SetActive(true);
                // The cloud holds for 0.5 s, then fades to transparent over 1 s.
                DOTween.Sequence().AppendInterval(0.5f).Append(m_imgCloud.DOFade(0, 1));
                m_goRoleScaredBoom.SetActive(true);
                m_rtRoleScared.gameObject.SetActive(false);
            });
        });
        // Set right away, before the tweens play, so a plunger click during the animation already
        // counts as a win.
        m_bSetThings = true;
    }

    //食材
    public void SetL19TakeoutToHole()
    {
        m_bSetThings = true;
        // Pausing the grow tween stops the hole from growing, and the DOScale(Vector3.one) at the
        // end of the squash below returns it to size 1.
        m_twHoleScale.Pause();
        m_seqBlackHole.Pause();
        m_tHoleRotate.Pause();
        // Squash values are relative to the current scale; for example, at 2 the hole goes to 1,
        // 3, 1, 3, then back to 1. Kept as the pending sequence, so the plunger stops it before
        // its callback restarts the rotation and the deadline.
        float scale = m_rtBlackHoleScale.localScale.y;
        m_seqBlackHole = DOTween.Sequence().Append(m_rtBlackHoleScale.DOScaleY((0.5f * scale), 0.25f)).Append(m_rtBlackHoleScale.DOScaleY((1.5f * scale), 0.25f)).Append(m_rtBlackHoleScale.DOScaleY((0.5f * scale), 0.25f)).Append(m_rtBlackHoleScale.DOScaleY((1.5f * scale), 0.25f)).Append(m_rtBlackHoleScale.DOScale(Vector3.one, 0.5f)).AppendCallback(()=> {
            SoundManager.Instance.PlayEffect(SoundName.effect_fly, 1, false);
            // Centering each pivot makes the item spin about its middle while it grows to full
            // size and flies to its spot.
            m_rtPotato.pivot = Vector2.one * 0.5f;
            m_rtPotato.DOScale(Vector3.one, 1);
            m_rtPotato.DORotate(m_v3FullTurn, 1, RotateMode.FastBeyond360);
            m_rtPotato.DOAnchorPos(new Vector2(1000, -250), 1);
            m_rtTomato.pivot = Vector2.one * 0.5f;
            m_rtTomato.DOScale(Vector3.one, 1);
            m_rtTomato.DORotate(m_v3FullTurn, 1, RotateMode.FastBeyond360);
            m_rtTomato.DOAnchorPos(new Vector2(1200, -150), 1);
            m_rtSalt.pivot = Vector2.one * 0.5f;
            m_rtSalt.DOScale(Vector3.one, 1);
            m_rtSalt.DORotate(m_v3FullTurn, 1, RotateMode.FastBeyond360);
            m_rtSalt.DOAnchorPos(new Vector2(800, -200), 1);

            m_tHoleRotate.Play();
            // The squash and reset take 1.5 s, so if m_intFailTime2 is 5 this failure lands 6.5 s
            // after the call. It grows the hole to 3 on its own, because the grow tween stays
            // paused.
            m_seqBlackHole = DOTween.Sequence().AppendInterval(m_intFailTime2).AppendCallback(()=> {
                m_WindowGame.MoveLevelPanel(3);
                Failed(0, 0, 2);
                m_rtBlackHoleScale.DOScale(Vector3.one * 3, 1);
                m_rtRoleScared.DORotate(m_v3FullTurn, 1, RotateMode.FastBeyond360);
                m_rtRoleScared.DOScale(Vector3.zero, 1);
                SoundManager.Instance.PlayEffect(SoundName.effect_yun, 1, false);
            });
        });
    }
    //食材
    public void SetL19TakeoutToRole()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_dui, 1, false);
        // Pauses the deadline but leaves m_bSetThings false. After 1 s the stomachache pose slides
        // to x -200 over 1 s.
        m_seqBlackHole.Pause();
        GetAchieve(2);
        Failed(0, 0, 3);
        DOTween.Sequence().AppendInterval(1).Append(m_rtRoleStomachache.DOAnchorPosX(-200, 1));
    }

    public void SetL19SixHedanToRole()
    {
        // A failure with only a sound: the deadline is paused, but the hole keeps spinning and
        // growing.
        m_seqBlackHole.Pause();
        Failed(0, 0, 2);
        SoundManager.Instance.PlayEffect(SoundName.effect_hedan2, 1, false);
    }

    //点击黑洞
    public void OnClickBlackHole()
    {
        // Once something is in the hole, clicks return here with no effect. On failure, the spin
        // and growth of the hole keep running.
        if (m_bSetThings) return;
        m_seqBlackHole.Pause();
        GetAchieve(1);
        Failed(0, 0, 3);
        DOTween.Sequence().AppendCallback(() =>
        {

            m_rtRoleScared.DORotate(m_v3FullTurn, 1, RotateMode.FastBeyond360);
            m_rtRoleScared.DOScale(Vector3.zero, 1);
            SoundManager.Instance.PlayEffect(SoundName.effect_yun, 1, false);
        });
    }
    private void Update()
    {
        // m_RoomIndex comes from LevelBase, and the flag makes this block run on the first frame
        // it reads 3.
        if (!m_bScared && m_RoomIndex == 3)
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_found, 1, false);
            m_bScared = true;
            m_goRoleStudy.SetActive(false);
            m_rtRoleScared.gameObject.SetActive(true);
            DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
            {

                SoundManager.Instance.PlayEffect(SoundName.effect_fly, 1, false);

                m_rtPotato.DORotate(m_v3FullTurn, 1, RotateMode.FastBeyond360);
                m_rtPotato.DOScale(Vector3.zero, 1);
                m_rtSalt.DORotate(m_v3FullTurn, 1, RotateMode.FastBeyond360);
                m_rtSalt.DOScale(Vector3.zero, 1);
                m_rtTomato.DORotate(m_v3FullTurn, 1, RotateMode.FastBeyond360);
                m_rtTomato.DOScale(Vector3.zero, 1);
                UIRoot.Instance.m_LoadingBG.raycastTarget = false;
            });
            // One turn every 2.5 s with a linear ease, looping without end until paused.
            m_tHoleRotate = m_rtBlackHoleRotate.DORotate(m_v3FullTurn, 2.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
            m_twHoleScale = m_rtBlackHoleScale.DOScale(Vector3.one * 3, m_intFailTime1);
            // Same length as the grow tween, so the hole reaches scale 3 just as the level fails.
            m_seqBlackHole = DOTween.Sequence().AppendInterval(m_intFailTime1).AppendCallback(()=> {
                m_WindowGame.MoveLevelPanel(3);
                Failed(0, 0, 2);
                m_rtRoleScared.DORotate(m_v3FullTurn, 1, RotateMode.FastBeyond360);
                m_rtRoleScared.DOScale(Vector3.zero, 1);
                SoundManager.Instance.PlayEffect(SoundName.effect_yun, 1, false);

            });
        }
    }




}
