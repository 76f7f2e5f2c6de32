/*
 * Runs a timed bubble-popping level. Update spawns a bubble into the first free of three slots
 * about every birthTime seconds. Kinds 0 and 1 fail the level if they are left unpopped for
 * failTime. Kind 2 fails it at once when popped, and if left alone it vanishes after existTime and
 * frees its slot. OnOpen links the three per-slot image arrays into m_imgBubbles and starts a loop
 * that moves birthTime and failTime toward their minimums. TimeFinish grants achievement 0 and
 * calls Success.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 第13关
/// </summary>
public class Level013 : LevelBase
{

    //-------------------------
    // Unity中赋值组件
    public RectTransform m_rtRoleStruggle;  // 挣扎的男孩
    public RectTransform m_rtRoleThink;     // 思考符号
    public GameObject m_goRoleFall;         // 摔倒的男孩
    public GameObject m_goRoleWatchTv;      // 看电视男孩
    public GameObject m_goRolePlayGame;     // 打游戏男孩

    public GameObject[] m_goBubbleBrokens;      // 爆气泡的特效
    public RectTransform m_rtPen;               // 笔

    //-------------------------
    // 游戏逻辑对象
    private Sequence m_SeqPen;      // 笔摆动的时间线

    //-------------------------
    // 游戏逻辑
    public float birthTime = 2;     // 出生时间
	public float minBirthTime = 1;  // 最小出生时间-冰冻后
	public float failTime = 2;		// 失效时间
	public float minFailTime = 1;		// 最小失效时间
	public float existTime = 3;		// 存在时间
    private bool m_bFailed;    // 是否失败
    private int m_iBirthCount; // 气泡出生次数

    public Image[] m_imgBubblesPos0;                            // 位置0气泡
    public Image[] m_imgBubblesPos1;                            // 位置1气泡
    public Image[] m_imgBubblesPos2;                            // 位置2气泡

	/** 气泡--位置--种类 */
    private Image[][] m_imgBubbles = new Image[3][];
	/** 气泡存在 */
    private bool[] m_bBubbles = new bool[3];
	/** 气泡序列动态 */
    private Sequence[] m_Sequences = new Sequence[3];

    /// <summary>
    /// Counts the seconds since the last spawn attempt.
    /// </summary>
    private float timer;

	//------------------------

    public override void OnOpen()
    {
        base.OnOpen();

        // 初始化气泡
        m_imgBubbles[0] = m_imgBubblesPos0;
        m_imgBubbles[1] = m_imgBubblesPos1;
        m_imgBubbles[2] = m_imgBubblesPos2;

        // 思考动画
        m_rtRoleThink.DOAnchorPosY(-60, 2).SetLoops(-1, LoopType.Yoyo);

        // 持笔动画
        m_SeqPen = DOTween.Sequence();
        m_SeqPen.Insert(0, m_rtPen.DOAnchorPosX(320, 2));
        m_SeqPen.SetLoops(-1, LoopType.Yoyo);

        DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
        {
			
			// Each tick removes 1/m_Time of the remaining gap to the minimum. For example,
			// failTime 2 with minimum 1 and m_Time 60 gives about 1.983 after the first tick. The
			// clamp keeps it at or above the minimum.
			failTime -= (failTime - minFailTime) / m_Time;
			if(failTime < minFailTime) failTime = minFailTime;
			
			birthTime -= (birthTime - minBirthTime) / m_Time;
			if(birthTime < minBirthTime) birthTime = minBirthTime;
        }).SetLoops(m_Time);
    }

    private void Update()
    {
        timer += Time.deltaTime;

        if (timer >= birthTime)
        {
            Birth();
            // The timer resets even when all slots are full and Birth spawned nothing, so a full
            // board waits another birthTime.
            timer = 0;
        }
    }

    public override void TimeFinish()
    {
        GetAchieve(0);
        Success(1, 1, 0);
    }

    // 出生
    private void Birth()
    {
        /** 气泡类型 */
        int typeIndex;

        /** 位置索引 */
        int posIndex = -1;
        // Claims the lowest free slot before the kind is picked.
        for (int i = 0; i < 3; i++)
        {
            if (!m_bBubbles[i])
            {
                posIndex = i;
                m_bBubbles[i] = true;
                break;
            }
        }

        // 如果3个气泡都存在
        if (posIndex == -1)
        {
            return;
        }

        // The first three spawns are fixed as TV, game, then homework. Later spawns are random
        // among 0, 1 and 2, because Random.Range with int arguments excludes the upper bound.
        if (m_iBirthCount == 0)
        {
            typeIndex = 1;
            m_iBirthCount++;
        }
        else if (m_iBirthCount == 1)
        {
            typeIndex = 0;
            m_iBirthCount++;
        }
        else if (m_iBirthCount == 2)
        {
            typeIndex = 2;
            m_iBirthCount++;
        }
        else
        {
            typeIndex = Random.Range(0, 3);
        }

        m_imgBubbles[posIndex][typeIndex].rectTransform.DOScale(Vector3.one, .25f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            // Kinds 0 and 1 start a failure timer; kind 2 only starts an expiry timer.
            if (typeIndex < 2)
            {
                m_Sequences[posIndex] = DOTween.Sequence().AppendInterval(failTime).AppendCallback(() =>
                {
                    // Only a homework pop sets m_bFailed, which stops a second failure from being
                    // staged over the first.
                    if (m_bFailed)
                    {
                        return;
                    }

                    m_imgBubbles[posIndex][typeIndex].rectTransform.DOScale(Vector3.zero, .25f);
                    m_rtRoleThink.gameObject.SetActive(false);

                    if (typeIndex == 1)
                    {
                        m_goRoleWatchTv.SetActive(true);
                        SoundManager.Instance.PlayEffect(SoundName.effect_shumabaobei);
                       
                    }
                    else
                    {
                        m_goRolePlayGame.SetActive(true);
                        SoundManager.Instance.PlayEffect(SoundName.effect_chaojimali);
                    }
                    GetAchieve(1);
                    Failed(0, 0, 2);
					// Pausing every slot timer stops the other bubbles from also firing failures.
					PauseAllSequence();
					m_SeqPen.Pause();
                    m_rtPen.DOLocalRotate(new Vector3(0, 0, -180), .2f);
                });
            }
            else
            {
                m_Sequences[posIndex] = DOTween.Sequence().AppendInterval(existTime).AppendCallback(() =>
                {
                    m_imgBubbles[posIndex][typeIndex].rectTransform.DOScale(Vector3.zero, .25f);
                    // Only the expiry path frees the slot itself; the timeout path above leaves it
                    // claimed.
                    m_bBubbles[posIndex] = false;
                });
            }
        });
    }


    // 电视的气泡
    public void OnClickBubbleTv0()
    {
        OnClickBubbleTv(0);
    }

    public void OnClickBubbleTv1()
    {
        OnClickBubbleTv(1);
    }

    public void OnClickBubbleTv2()
    {
        OnClickBubbleTv(2);
    }

    private void OnClickBubbleTv(int posIndex)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_bubbleBroken);
        m_goBubbleBrokens[posIndex].SetActive(true);
        // Kills a grow-in still running, whose end would start the failure timer.
        m_imgBubbles[posIndex][1].rectTransform.DOKill();
        m_imgBubbles[posIndex][1].rectTransform.localScale = Vector3.zero;
        // Re-enables clicks on this image for the next bubble spawned in the slot.
        m_imgBubbles[posIndex][1].raycastTarget = true;
        m_Sequences[posIndex].Pause();

        m_bBubbles[posIndex] = false;
        // Records which kind was popped last: 0 for TV, 1 for game, 2 for homework.
        m_StepNow = 0;
    }

    // 游戏的气泡
    public void OnClickBubbleGame0()
    {
        OnClickBubbleGame(0);
    }

    public void OnClickBubbleGame1()
    {
        OnClickBubbleGame(1);
    }

    public void OnClickBubbleGame2()
    {
        OnClickBubbleGame(2);
    }

    private void OnClickBubbleGame(int posIndex)
    {
        

        SoundManager.Instance.PlayEffect(SoundName.effect_bubbleBroken);
        m_goBubbleBrokens[posIndex].SetActive(true);
        // This matches the TV handler, applied to kind 0.
        m_imgBubbles[posIndex][0].rectTransform.DOKill();
        m_imgBubbles[posIndex][0].rectTransform.localScale = Vector3.zero;
        m_imgBubbles[posIndex][0].raycastTarget = true;
        m_Sequences[posIndex].Pause();

        m_bBubbles[posIndex] = false;
        m_StepNow = 1;
    }

    // 作业的气泡
    public void OnClickBubbleWork0()
    {
        OnClickBubbleWork(0);
    }

    public void OnClickBubbleWork1()
    {
        OnClickBubbleWork(1);
    }

    public void OnClickBubbleWork2()
    {
        OnClickBubbleWork(2);
    }
	private void PauseAllSequence()
	{
		m_Sequences[0].Pause();
        m_Sequences[1].Pause();
        m_Sequences[2].Pause();
	}
				
    private void OnClickBubbleWork(int posIndex)
    {
        m_StepNow = 2;
        // Blocks the failure callbacks of timers that are still pending. The slot flag is not
        // cleared.
        m_bFailed = true;
		
		PauseAllSequence();

        GetAchieve(2);
        Failed(0, 0, 3);

        SoundManager.Instance.PlayEffect(SoundName.effect_bubbleBroken);
        m_goBubbleBrokens[posIndex].SetActive(true);
        m_imgBubbles[posIndex][2].rectTransform.localScale = Vector3.zero;

        m_SeqPen.Pause();
        m_rtPen.DOLocalRotate(new Vector3(0, 0, -180), 0.2f);

        m_rtRoleThink.gameObject.SetActive(false);
        m_rtRoleStruggle.gameObject.SetActive(true);

        // 挣扎动画
        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_yun);

            // Mirrors the struggling boy five times, once every 0.1 s, then swaps him for the
            // fallen figure.
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
            {
                m_rtRoleStruggle.localScale = new Vector3(-1 * m_rtRoleStruggle.localScale.x, 1, 1);
            }).SetLoops(5).OnComplete(() =>
            {
                m_rtRoleStruggle.gameObject.SetActive(false);
                m_goRoleFall.SetActive(true);

                SoundManager.Instance.PlayEffect(SoundName.effect_land);
            });
        });
    }
}
