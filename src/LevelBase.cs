/*
 * Shared base for levels. It opens the bag window, runs the countdown pointer, routes operations
 * to methods by name, saves achievements and level progress to the global save file, and schedules
 * the result window. Init must run before OnOpen, because OnOpen, OnClose and the result methods
 * use the windows it fetches. OnClose kills only the tweens started after Init, so tweens that
 * were already running keep playing. Subclasses override TimeFinish to change what happens when
 * the countdown ends.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//关卡基类
public class LevelBase : GameBase
{
    #region 数据
    /// <summary>
    /// 底部时间
    /// </summary>
    public int m_Time = 30;
    /// <summary>
    /// 记录当前步数
    /// </summary>
    public int m_StepNow
    {
        get
        {
            // Returns the index of the first step not yet done, or the last index when all are
            // done. Example: with 3 steps {true,false,false} it gives 1; with all true the loop
            // ends at i = 3 and it gives 2. With m_StepMax = 0 it gives -1.
            int i = 0;
            for (; i < m_Steps.Length; i++)
            {
                if (!m_Steps[i])
                {
                    return i;
                }
            }
            return i - 1;
        }
        set
        {
            // value must be between 0 and m_StepMax - 1. Each step is saved under the level name +
            // "H" + index, but the getter reads only the in-memory array.
            m_Steps[value] = true;
            GameDataManager.SetSerializeData(AppConst.GameGlobalFile, m_LevelName + "H" + value, true.ToString());
        }
    }
    /// <summary>
    /// 当前所在房间
    /// </summary>
    public int m_RoomIndex = 2;
    /// <summary>
    /// 房间是否开启
    /// </summary>
    public bool[] m_RoomEnable = new bool[] { false, false, true, false };
    /// <summary>
    ///关卡名
    /// </summary>
    public string m_LevelName;
    /// <summary>
    /// 步数上限
    /// </summary>
    public int m_StepMax;
    /// <summary>
    /// 操作字典
    /// </summary>
    protected Dictionary<string, bool> m_OperationDic = new Dictionary<string, bool>();
    /// <summary>
    /// 变身
    /// </summary>
    public CombinationInfo[] m_Combinations;
    /// <summary>
    /// 步骤
    /// </summary>
    private bool[] m_Steps;
    /// <summary>
    /// 控制器
    /// </summary>
    protected Window_Game m_WindowGame;
    /// <summary>
    /// 背包控制器
    /// </summary>
    protected Window_Bag m_WindowBag;
    /// <summary>
    /// 渐变开始前已在播放的动画
    /// </summary>
    private List<Tween> m_PlayTweensBefore;
    public RectTransform m_Trans { get; private set; }
    #endregion 数据

    #region 初始化
    public override void Init()
    {
        // Records the tweens already playing, so OnClose kills only the tweens this level started
        // after this point.
        m_PlayTweensBefore = DOTween.PlayingTweens() ?? new List<Tween>();
        m_WindowBag = WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);
        m_WindowGame = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);
        // The step array is recreated in Init with every entry false.
        m_Steps = new bool[m_StepMax];
        m_Trans = GetComponent<RectTransform>();
        // The goal text joins a shared label with a per-level entry whose key is the level name +
        // "Target".
        m_WindowBag.m_BagText.text = LanguageManager.Instance.GetLanguage(LanguageID.GameTarget) + LanguageManager.Instance.GetLanguage(m_LevelName + "Target");
        base.Init();
    }
    #endregion 初始化

    #region 打开 关闭
    public override void OnOpen()
    {
        base.OnOpen();
        m_WindowGame.m_PointerTrans.rotation = Quaternion.identity;
        // The pointer makes one linear -360° turn over m_Time seconds (30 by default) and then
        // calls TimeFinish. Success, Failed and OnClose kill this tween so that TimeFinish cannot
        // fire afterwards.
        m_WindowGame.m_PointerTrans.DORotate(new Vector3(0, 0, -360), m_Time, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() =>
        {
            TimeFinish();
        });
        CoroutineManager.Instance.DelayFrame(() =>
        {
            AdManager.Instance.ShowInter();
        });
    }
    public override void OnClose()
    {
        base.OnClose();
        m_WindowGame.m_PointerTrans.DOKill();
        // PlayingTweens gives null when no tween plays.
        List<Tween> playingTweens = DOTween.PlayingTweens() ?? new List<Tween>();
        for (int i = 0; i < playingTweens.Count; i++)
        {
            // Contains compares tween references, so only tweens that were not playing when Init
            // ran are killed.
            if (!m_PlayTweensBefore.Contains(playingTweens[i])) playingTweens[i].Kill();
        }
        CoroutineManager.Instance.DelayFrame(() =>
        {
            CoroutineManager.Instance.RemoveAll();
        });
        SoundManager.Instance.StopEffectLoop();
    }
    #endregion 打开 关闭

    #region 倒计时结束 操作
    /// <summary>
    /// 倒计时结束
    /// </summary>
    public virtual void TimeFinish()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_timeOver);
        Failed(0, 0, 1.5f);
    }
    /// <summary>
    /// 物体操作
    /// </summary>
    /// <param name="parameter"></param>
    public void Operation(string parameter)
    {
        if (string.IsNullOrEmpty(parameter))
        {
            return;
        }
        string[] parameters = parameter.Split(new char[] { '_' });
        if (!m_OperationDic.ContainsKey(parameters[0]))
        {
            m_OperationDic.Add(parameters[0], true);
        }
        // parameter is "Method" or "Method_Arg". For example, "Open_3" sends "3" to Open, and in
        // "A_B_C" the "C" is dropped. Each method name is recorded once in m_OperationDic. The
        // message goes to every component on this GameObject, and a name with no receiver is
        // ignored.
        SendMessage(parameters[0], parameters.Length >= 2 ? parameters[1] : null, SendMessageOptions.DontRequireReceiver);
    }
    #endregion 倒计时结束 操作

    #region 成就
    public void GetAchieve(int index)
    {
        string key = m_LevelName + "A" + index;
        // The key is the level name + "A" + index. A stored true returns early, so each
        // achievement is announced only once. It is saved before the window is notified.
        string savedValue = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, key, string.Empty);
        if (savedValue.ToBool())
        {
            return;
        }
        else
        {
            GameDataManager.SetSerializeData(AppConst.GameGlobalFile, key, true.ToString());
        }
        m_WindowGame.GetAchievement(index, key);
        SoundManager.Instance.PlayEffect(SoundName.effect_defen);
    }
    #endregion 成就

    #region 结算
    /// <summary>
    /// 成功结算
    /// </summary>
    /// <param name="animType"></param>
    /// <param name="textType"></param>
    /// <param name="delayTime"></param>
    public virtual void Success(int animType = 1, int textType = 1, float delayTime = 3, System.Action callBack = null)
    {
        //开启遮罩
        UIRoot.Instance.m_LoadingBG.raycastTarget = true;

        // The pointer is killed so that the countdown cannot call TimeFinish during the delay
        // before the result.
        m_WindowGame.m_PointerTrans.DOKill();

        int levelNow = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow, string.Empty).ToInt();
        // Progress advances only when this is the furthest unlocked level. For example, a saved 4
        // with level index 4 becomes 5, while replaying level 2 leaves the 4 unchanged.
        if (levelNow == m_WindowGame.m_LevelIndex)
        {
            GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow, (levelNow + 1).ToString());
        }
        // After delayTime seconds the screen is captured. The callback then opens the result
        // window with 1 for success, followed by callBack.
        CoroutineManager.Instance.DelayRealTime(delayTime, () =>
        {
            UIRoot.Instance.CaptureShare(() =>
            {
                WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).ShowResult(1, animType, textType);
                if (callBack != null) callBack.Invoke();
            });
        });
    }
    /// <summary>
    /// 失败结算
    /// </summary>
    /// <param name="animType"></param>
    /// <param name="textType"></param>
    /// <param name="delayTime"></param>
    public virtual void Failed(int animType = 0, int textType = 0, float delayTime = 3, System.Action callBack = null)
    {
        //开启遮罩
        UIRoot.Instance.m_LoadingBG.raycastTarget = true;
        // Unlike Success, a failure leaves the saved level progress unchanged.
        m_WindowGame.m_PointerTrans.DOKill();

        CoroutineManager.Instance.DelayRealTime(delayTime, () =>
        {
            UIRoot.Instance.CaptureShare(() =>
            {
                // Opens the result window with 0 for failure after the same delay-and-capture
                // steps as Success.
                WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).ShowResult(0, animType, textType);
                if (callBack != null) callBack.Invoke();
            });
        });
    }
    #endregion 结算

    #region 通用化
    public void Btn_OpenPop(string popName)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_gameclick);
        m_WindowGame.OpenPop<PopBase>(popName);
    }
    #endregion 通用化
}
