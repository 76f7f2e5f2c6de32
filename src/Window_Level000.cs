/*
 * Runs a scripted intro level as a step machine keyed on m_Step: a timed text intro, a vertical
 * swipe to start, horizontal strokes that fill the slider, a call to GetIdea once the light shows,
 * a swipe into the drawer, two rounds of clicks that refill the slider, and a final swipe. That
 * last swipe slides this window away and the game window into place. DragMove and Update read
 * m_Step to decide what a gesture does. Each action moves m_Step on, often only after its tween
 * ends, so input during an animation matches no branch. m_CircleTip and m_TipSequence serve every
 * step as the gesture hint.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Window_Level000 : WindowBase
{
    public Image[] m_Pass;
    public Image m_Machine;
    public Image m_RoleSleep;
    public Image m_RoleGetInto;
    public Image m_RoleCry;
    public Image m_Hand_Pen;
    public Image m_RoleIdea;
    public Image m_Light;
    public Image m_Drawer;
    public Image m_RoleGetOut;
    public Image m_RoleHand;
    public Slider m_Slider;
    public Image m_CircleTip;
    public Image m_DragAera;
    public Text[] m_txtStart;
    public Image m_imgMask;

    public GameObject m_goCircleForClick;

    /// <summary>
    /// Shake strength per axis for the pen hand on each counted stroke in step 1.
    /// </summary>
    public Vector2 m_HandShake = new Vector2(50, 5);
    /// <summary>
    /// Shake strength for the machine on each click in steps 4 and 5 while the slider is below 100.
    /// </summary>
    public Vector2 m_MachineShake = new Vector2(50, 50);
    /// <summary>
    /// Added to the slider per counted stroke or click; at 5, twenty inputs take it from 0 to 100.
    /// </summary>
    public int progressAdd = 5;
    /// <summary>
    /// Minimum pointer travel, in screen pixels along the axis a step checks, before a drag counts.
    /// </summary>
    public float DrapValue = 10;

    private Sequence m_TipSequence;
    private Tweener m_WriteTweener;
    private Window_Game m_Window_Game;
    private int m_Step; // 0 第一次启动,滑动 1 写作业关卡，拖动进度条 2 未写作业爸爸表情 3 拉屉找笔，进入抽屉 4 操作关卡，进度条显示 5 操作完成，拖动拿 作业 6 拿出作业；结束

    private Sequence m_PassSequence;

    private Vector3 startPos;
    private Vector3 endPos;

    /// <summary>
    /// True between DragStart and DragEnd; GetIntoDrawer also clears it.
    /// </summary>
    private bool startDrap = false;
    public override void OnOpen()
    {
        base.OnOpen();
        m_Window_Game = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);
        // Parks the game window 1624 units below rest (-10000 + 8376 = -1624); GetOutofDrawer
        // later tweens it to y 0 while raising this window by the same 1624.
        m_Window_Game.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -10000 + 8376, 0);

        m_CircleTip.enabled = false;
        // The loading background catches raycasts until the final callback, so no drag can start
        // the level before m_TipSequence exists.
        UIRoot.Instance.m_LoadingBG.raycastTarget = true;
        // Types five localized lines with pauses, about nine seconds in all, then fades them out
        // and a second later starts the swipe hint.
        DOTween.Sequence()
            .Append(m_txtStart[0].DOText(LanguageManager.Instance.GetLanguage("421"), 0.5f).SetEase(Ease.Linear))
            .AppendInterval(0.5f)
            .Append(m_txtStart[1].DOText(LanguageManager.Instance.GetLanguage("422"), 1f).SetEase(Ease.Linear))
            .AppendInterval(1.5f)
            .Append(m_txtStart[2].DOText(LanguageManager.Instance.GetLanguage("423"), 0.5f).SetEase(Ease.Linear))
            .AppendInterval(1.0f)
            .Append(m_txtStart[3].DOText(LanguageManager.Instance.GetLanguage("424"), 1f).SetEase(Ease.Linear))
            .Append(
                m_txtStart[4].DOText(LanguageManager.Instance.GetLanguage("425"), 1f).SetEase(Ease.Linear))
            .AppendInterval(2f)
            .AppendCallback(() =>
            {
                for (int i = 0; i < m_txtStart.Length; i++)
                {
                    m_txtStart[i].DOFade(0, 1f);
                }
               
            })
            .AppendInterval(1).AppendCallback(() =>
            {
                UIRoot.Instance.m_LoadingBG.raycastTarget = false;
                m_CircleTip.enabled = true;
                // From() makes each loop start at alpha 0.25 and fade up while the hint slides to
                // y 300; LevelStart rewinds this loop.
                m_TipSequence = DOTween.Sequence()
                    .Insert(0f, m_CircleTip.DOFade(0.25f, 1.0f).From())
                    .Insert(0f, m_CircleTip.rectTransform.DOAnchorPosY(300f, 1.0f).SetEase(Ease.Linear))
                    .SetLoops(-1, LoopType.Restart);
            });
    }

    /// <summary>
    /// Step 0 to 1: blocks input until the mask fades, then replaces the vertical hint with a
    /// left-right one for the rubbing gesture.
    /// </summary>
    void LevelStart()
    {
        m_Step = 1;

        UIRoot.Instance.m_LoadingBG.raycastTarget = true;

        // Rewind(true) restores the hint's pre-loop values; color and position are then set so the
        // new tween starts from (240, -300) at full alpha.
        m_TipSequence.Rewind(true);
        m_CircleTip.color = Color.white;
        m_CircleTip.rectTransform.anchoredPosition = new Vector3(240f, -300f, 0f);
        m_CircleTip.enabled = false;

        m_imgMask.DOFade(0, 2f).OnComplete(() =>
        {
            UIRoot.Instance.m_LoadingBG.raycastTarget = false;
            m_CircleTip.enabled = true;
            m_TipSequence = DOTween.Sequence()
            .Insert(0f, m_CircleTip.DOFade(0.25f, 1.0f))
            .Insert(0f, m_CircleTip.rectTransform.DOAnchorPosX(-240f, 1.0f).SetEase(Ease.Linear))
            .SetLoops(-1, LoopType.Yoyo);
        });
    }

    public override void OnClose()
    {
        // Writes the same first-run flag as GetOutofDrawer.
        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, "NotFirstRun", true.ToString());
    }

    /// <summary>
    /// Step 1 to 2: swaps crying for idea sprite, shows the light with raycasts on, turns off the
    /// drag area and empties the hidden slider for step 4.
    /// </summary>
    public void DoHomeWork()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_idea);
        m_DragAera.enabled = false;
        m_Light.enabled = true;
        m_Light.raycastTarget = true;
        // Scaling x to -1 mirrors the light horizontally, with an overshoot.
        m_Light.rectTransform.DOScale(new Vector3(-1f, 1f, 1f), 0.25f).SetEase(Ease.OutBack);
        m_RoleCry.enabled = false;
        m_RoleIdea.enabled = true;
        m_Slider.gameObject.SetActive(false);
        m_CircleTip.enabled = false;
        m_Step = 2;
        m_Slider.value = 0;
    }

    /// <summary>
    /// Step 2 to 3: hides the light and idea sprites, shows the drawer scene, re-enables dragging
    /// and starts a hint for the swipe into the drawer.
    /// </summary>
    public void GetIdea()
    {
        m_Light.enabled = false;
        m_Light.raycastTarget = false;
        m_Light.gameObject.SetActive(false);
        m_RoleIdea.enabled = false;
        m_Hand_Pen.enabled = false;
        m_Drawer.enabled = true;
        m_RoleGetInto.enabled = true;
        m_CircleTip.enabled = true;
        m_TipSequence = DOTween.Sequence()
            .Insert(0f, m_CircleTip.DOFade(0.25f, 1.0f).From())
            .Insert(0f, m_CircleTip.rectTransform.DOAnchorPosY(300f, 1.0f).From().SetEase(Ease.Linear))
            .SetLoops(-1, LoopType.Restart);
        m_DragAera.enabled = true;
        m_Step = 3;
    }

    private void GetIntoDrawer()
    {
        // Ends this drag, so its further moves don't enter the drawer again before step 4.
        startDrap = false;
        SoundManager.Instance.PlayEffect(SoundName.effect_passtime, true);
        SoundManager.Instance.StopBGM();
        m_Machine.enabled = true;
        m_RoleGetInto.enabled = false;
        m_Pass[0].enabled = true;
        m_TipSequence.Rewind(true);
        m_CircleTip.rectTransform.anchoredPosition = new Vector2(240, -300);
        m_CircleTip.enabled = false;
        // The machine drops to y -1200, springs back to 0 and waits, 1.5 s in all; step 4 begins
        // only then, so earlier clicks are ignored by Update.
        DOTween.Sequence()
            .Append(m_Machine.rectTransform.DOAnchorPosY(-1200f, 0.5f))
            .Append(m_Machine.rectTransform.DOAnchorPosY(0f, 0.25f))
            .AppendInterval(0.75f)
            .AppendCallback(() =>
            {
                m_Slider.gameObject.SetActive(true);
                m_Step = 4;
                m_goCircleForClick.SetActive(true);
            });
    }


    /// <summary>
    /// Called at 100: in step 4 the machine starts and the slider is refilled for a second round;
    /// in step 5 the machine leaves and the character climbs out.
    /// </summary>
    private void PassTime()
    {
        if (m_Step == 4)
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_engineStart);
            // Endless loop showing m_Pass[0] to m_Pass[4] in turn, 0.1 s each, 0.5 s per cycle;
            // GetIntoDrawer enabled m_Pass[0] for the first hand-off.
            m_PassSequence = DOTween.Sequence()
                         .SetLoops(-1)
                            .AppendInterval(0.1f)
                            .AppendCallback(() =>
                            {
                                m_Pass[0].enabled = false;
                                m_Pass[1].enabled = true;
                            })
                            .AppendInterval(0.1f)
                            .AppendCallback(() =>
                            {
                                m_Pass[1].enabled = false;
                                m_Pass[2].enabled = true;
                            })
                            .AppendInterval(0.1f)
                            .AppendCallback(() =>
                            {
                                m_Pass[2].enabled = false;
                                m_Pass[3].enabled = true;

                            })
                            .AppendInterval(0.1f)
                            .AppendCallback(() =>
                             {
                                 m_Pass[3].enabled = false;
                                 m_Pass[4].enabled = true;
                             })
                            .AppendInterval(0.1f)
                            .AppendCallback(() =>
                            {

                                m_Pass[4].enabled = false;
                                m_Pass[0].enabled = true;
                            });
            // The next twenty clicks (at progressAdd 5) now drive the second round, without the
            // failed-start sound.
            m_Slider.value = 0;
            m_Step = 5;
        }
        else if (m_Step == 5)
        {
            m_goCircleForClick.SetActive(false);
            m_Slider.gameObject.SetActive(false);
            // Machine moves to x -200 then off to x 800; sounds stop and frames are hidden, then
            // the character rises to y -40 over 2 s before step 6 and the upward hint.
            DOTween.Sequence()
                .Append(m_Machine.rectTransform.DOAnchorPosX(-200f, 0.75f))
                .Append(m_Machine.rectTransform.DOAnchorPosX(800f, 0.5f))
                .AppendInterval(0.5f)
                .AppendCallback(() =>
                {
                    SoundManager.Instance.StopEffect();
                    SoundManager.Instance.StopEffectLoop();
                    // Rewinding does not undo what the callbacks changed, so each frame is also
                    // disabled explicitly.
                    m_PassSequence.Rewind(true);
                    m_Pass[0].enabled = false;
                    m_Pass[1].enabled = false;
                    m_Pass[2].enabled = false;
                    m_Pass[3].enabled = false;
                    m_Pass[4].enabled = false;

                    m_Machine.enabled = false;
                    m_RoleSleep.enabled = true;
                })
                .AppendInterval(0.5f)
                .AppendCallback(() =>
                {
                    m_RoleGetOut.enabled = true;
                    m_RoleHand.enabled = true;
                })
                .Append(m_RoleGetOut.rectTransform.DOAnchorPosY(-40, 2f))
                .AppendCallback(() =>
                {
                    m_Step = 6;
                    m_CircleTip.enabled = true;
                    m_CircleTip.color = Color.white;
                    m_CircleTip.rectTransform.anchoredPosition = new Vector3(240f, -300f, 0f);
                    m_TipSequence = DOTween.Sequence()
                           .Insert(0f, m_CircleTip.DOFade(0.25f, 1.0f).SetEase(Ease.Linear))
                           .Insert(0f, m_CircleTip.rectTransform.DOAnchorPosY(300f, 1.0f).SetEase(Ease.Linear))
                           .SetLoops(-1, LoopType.Restart);

                });
        }
    }

    /// <summary>
    /// Step 6 to 7: over 0.5 s raises the game window to y 0 and this window to y 1624, then
    /// restarts the music, stores the flag and deactivates this window. Step 7 matches no branch in
    /// DragMove or Update.
    /// </summary>
    private void GetOutofDrawer()
    {
        m_Drawer.enabled = false;
        m_RoleGetOut.enabled = false;
        m_RoleHand.enabled = false;

        m_Step = 7;
        DOTween.Sequence()
            .Insert(0f, m_Window_Game.gameObject.GetComponent<RectTransform>().DOAnchorPosY(0f, 0.5f))
            .Insert(0f, this.GetComponent<RectTransform>().DOAnchorPosY(1624f, 0.5f).OnComplete(() =>
            {
                SoundManager.Instance.PlayBGM(SoundName.bgm_main);
                GameDataManager.SetSerializeData(AppConst.GameGlobalFile, "NotFirstRun", true.ToString());
                base.gameObject.SetActive(false);
            }));
    }

    /// <summary>
    /// One counted stroke (step 1) or click (steps 4, 5): hides the hint, adds progressAdd and
    /// gives feedback only while the value is below 100, so the input reaching 100 gets no shake.
    /// OnValueChanged handles reaching 100.
    /// </summary>
    private void HandleProgress()
    {
        m_TipSequence.Rewind(true);
        m_CircleTip.enabled = false;
        m_Slider.value += progressAdd;
        if (m_Step == 1 && m_Slider.value < 100)
        {
            if (m_WriteTweener == null)
            {
                // Built once with auto-kill off and restarted later, so every stroke reuses one
                // tween.
                m_WriteTweener = m_Hand_Pen.rectTransform.DOShakeAnchorPos(0.25f, m_HandShake, 10, 90, false, true).SetAutoKill(false);
            }
            else
            {
                m_WriteTweener.Restart();
            }

            SoundManager.Instance.PlayEffect(SoundName.effect_write);
        }
        // In step 4 each click also plays the failed engine start; in step 5 only the machine
        // shakes.
        if (m_Step == 4 || m_Step == 5)
        {
            if (m_Slider.value < 100)
            {
                if (m_Step == 4)
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_engineStartFailed);
                }
                m_Machine.rectTransform.DOShakeAnchorPos(0.25f, m_MachineShake, 50, 90, false, true);
            }
        }
    }

    public void OnValueChanged()
    {
        // Acts only at 100 or more: step 1 ends the writing round, steps 4 and 5 go to PassTime.
        if (m_Slider.value >= 100)
        {
            if (m_Step == 1)
            {
                DoHomeWork();
            }
            if (m_Step == 4 || m_Step == 5)
            {
                PassTime();
            }
        }

    }

    bool rightDir = true;

    public void DragStart(BaseEventData data)
    {
        startPos = data.currentInputModule.input.mousePosition;
        startDrap = true;
    }

    public void DragMove(BaseEventData data)
    {
        if (!startDrap)
        {
            return;
        }
        endPos = data.currentInputModule.input.mousePosition;
        if (m_Step == 0)
        {
            // Vertical travel of DrapValue either way starts the level; startDrap stays true, so
            // this drag continues into step 1 from the same startPos.
            var dis = endPos - startPos;
            if (Mathf.Abs(dis.y) >= DrapValue)
            {
                LevelStart();
            }
        }
        else if (m_Step == 1)
        {
            // A stroke counts once horizontal travel from startPos reaches DrapValue, then
            // startPos moves to the pointer; with DrapValue 10, one 35-pixel drag counts three
            // strokes.
            var dir = 0f; 
            if (rightDir)
            {
                dir = (endPos - startPos).x;
            }
            else
            {
                dir = (startPos - endPos).x;
            }

            if (Mathf.Abs(dir) >= DrapValue)
            {
                HandleProgress();
                rightDir = !rightDir;
                startPos = data.currentInputModule.input.mousePosition;
            }
        }
        else if (m_Step == 3)
        {
            var dis = startPos - endPos;
            if (Mathf.Abs(dis.y) >= DrapValue)
            {
                GetIntoDrawer();
            }
        }
        else if (m_Step == 6)
        {
            // GetOutofDrawer moves to step 7 at once, so later moves of this drag do nothing.
            var dis = (endPos - startPos).y;
            if (Mathf.Abs(dis) >= DrapValue)
            {
                GetOutofDrawer();
            }
        }
    }

    public void DragEnd(BaseEventData data)
    {
        startDrap = false;
    }

    private void Update()
    {
        // Any left mouse press counts as one input here, separate from the drag handlers.
        if (m_Step == 4 || m_Step == 5)
        {
            if (Input.GetMouseButtonDown(0))
            {
                HandleProgress();
            }

        }
    }
}
