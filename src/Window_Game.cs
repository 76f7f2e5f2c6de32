/*
 * Drives the main game window. It shows the level-select screen (level name, previous/next arrows,
 * achievement badges, start button) and also hosts the level being played. Init builds paused,
 * reusable tweens for the intro animation and the achievement badges, and reads the saved level
 * index. OnOpen and BackMain replay the intro and refresh the arrows and labels. OpenLevel
 * instantiates prefab "L{index}" under the level root, replacing any previous level, and
 * MoveLevelPanel slides that level between its rooms. Popups are created once per name and cached.
 * A list in opening order keeps the close trigger on while any popup is open, and closing the
 * level destroys them all.
 */
using System.Collections.Generic;
using Coffee.UIExtensions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Game : WindowBase
{
    public LevelBase m_LevelNow { get; private set; }
    public int m_LevelIndex { get; private set; }

    // 弹窗触发器
    public Image m_PopCloseTrigger;
    // 成就小图
    public Image[] m_Achievements;
    // 关卡上下页
    public Image[] m_NextPrevs;
    // 当前游戏关卡上下页
    public Image[] m_LevelNextPrevs;
    // 关卡名
    public Text m_LevelNameText;
    // 游戏根节点列表
    public RectTransform[] m_GameRoots;
    // UI上元素
    public RectTransform m_UITopTrans;
    // UI下的元素
    public RectTransform m_UIDownTrans;
    // 关卡背景
    public GameObject m_MainBG;
    // 隐藏商店
    public GameObject[] m_AndroidHideGos;

    // 引导
    public RectTransform m_GuidTrans;


    // 指针
    public RectTransform m_PointerTrans;

    // 关卡名Trans
    public RectTransform m_NameTrans;

    // 弹窗管理
    private Dictionary<string, PopBase> m_PopDic = new Dictionary<string, PopBase>();
    /// <summary>
    /// Names of open popups in opening order. The last entry is the topmost one, which Btn_ClosePop
    /// closes.
    /// </summary>
    private List<string> m_OpenedPop = new List<string>();

    // 成就管理,闪光,动画
    private UIShiny[] m_AchievementShiny;
    /// <summary>
    /// One paused sequence per badge, replayed by GetAchievement when a badge is newly earned.
    /// </summary>
    private Sequence[] m_AchievementTweeners;
    /// <summary>
    /// Intro sequence. OnOpen and BackMain restart it, and Btn_Start rewinds it.
    /// </summary>
    private Sequence m_OpenTweener;
    // 顶部移动动画话
    private Tweener m_TopTweener;

    // 游戏中的最大关
    private int m_LevelNowMax;
    // 游戏中实际上的最大关
    internal int m_LevelMax = 25;
    public override void Init()
    {
        base.Init();

        // Entries 0, 1 and 2 follow the store, appraise and more-game flags, so the array needs at
        // least three items.
        m_AndroidHideGos[0].SetActive(!AppConst.HideStore);
        m_AndroidHideGos[1].SetActive(!AppConst.HideAppraise);
        m_AndroidHideGos[2].SetActive(!AppConst.HideMoreGame);

        // 顶部
        m_UITopTrans.anchoredPosition = new Vector2(m_UITopTrans.anchoredPosition.x, m_UITopTrans.anchoredPosition.y - UIRoot.Instance.m_UpPos);
        // The top bar is first lowered by UIRoot.m_UpPos, then animated from y 1000 to that spot.
        // Auto-kill is off and the tween starts paused, so it can be restarted on each open.
        m_TopTweener = m_UITopTrans.DOAnchorPosY(1000, 0.5f).From().SetEase(Ease.OutBack).SetAutoKill(false).Pause();

        // Layout positions are computed before the layout group is disabled further down, so the
        // group no longer repositions the children these tweens move.
        LayoutRebuilder.ForceRebuildLayoutImmediate(m_UIDownTrans);

        m_OpenTweener = DOTween.Sequence().SetAutoKill(false).Pause();
        // 顶部
        m_OpenTweener.AppendCallback(() => m_TopTweener.Restart());

        // 底部
        for (int i = m_UIDownTrans.childCount - 1; i >= 0; i--)
        {
            // Child i starts at i × 0.15 s (child 2 at 0.3 s) and rises from y -1500 over 0.5 s.
            m_OpenTweener.Insert(i * 0.15f, m_UIDownTrans.GetChild(i).DOLocalMoveY(-1500, 0.5f).From().SetEase(Ease.OutBack));
        }

        // 标题
        m_OpenTweener.Insert(0.35f, m_NameTrans.DOScale(Vector3.zero, 0.5f).From().SetEase(Ease.OutBack));

        // 上下页按钮
        m_OpenTweener.Insert(0.15f, m_NextPrevs[0].rectTransform.DOAnchorPosX(1500, 0.5f).From().SetEase(Ease.OutBack));
        // Both arrows slide in from opposite sides at 0.15 s, after the title's pop-in scheduled
        // at 0.35 s was added.
        m_OpenTweener.Insert(0.15f, m_NextPrevs[1].rectTransform.DOAnchorPosX(-1500, 0.5f).From().SetEase(Ease.OutBack));

        m_UIDownTrans.GetComponent<HorizontalLayoutGroup>().enabled = false;

        // 成就初始化
        m_AchievementShiny = new UIShiny[m_Achievements.Length];
        m_AchievementTweeners = new Sequence[m_Achievements.Length];
        for (int i = 0; i < m_Achievements.Length; i++)
        {
            m_AchievementShiny[i] = m_Achievements[i].GetComponent<UIShiny>();
            // A copy of i is kept so each closure captures its own badge index.
            int index = i;
            // Badge reveal: three 0.1 s yoyo loops stretching x from 0, a grow to 1.5, a rotation
            // shake, a return to scale 1, then the shine. About 0.6 s in all.
            m_AchievementTweeners[i] = DOTween.Sequence()
                .Append(m_Achievements[index].rectTransform.DOScale(new Vector2(0, 1f), 0.1f).From().SetLoops(3, LoopType.Yoyo))
                .Append(m_Achievements[index].rectTransform.DOScale(new Vector2(1.5f, 1.5f), 0.15f))
                .Append(m_Achievements[index].rectTransform.DOShakeRotation(0.1f, new Vector3(0, 0, 60), 1, 90, true))
                .Append(m_Achievements[index].rectTransform.DOScale(Vector2.one, 0.05f))
                .AppendCallback(() => m_AchievementShiny[index].Play())
                .SetAutoKill(false).Pause();
            // Badges stay at normal scale while their sequence waits paused.
            m_Achievements[index].rectTransform.localScale = Vector3.one;
        }

        // The saved level is clamped to 0..m_LevelMax, so a saved 30 gives 25.
        m_LevelIndex = Mathf.Clamp(GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow, string.Empty).ToInt(), 0, m_LevelMax);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        m_OpenTweener.Restart();

        // Unclamped saved level, used as the furthest unlocked index by RefreshLevel, Btn_Start
        // and Btn_Help.
        m_LevelNowMax = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow, string.Empty).ToInt();

        // The in-level room arrows belong to a played level and are hidden on the select screen.
        m_LevelNextPrevs[0].enabled = m_LevelNextPrevs[1].enabled = false;
        RefreshLevel();

        // 开启引导
        if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyGuide, string.Empty).ToBool()) return;

        m_GuidTrans.DOScale(Vector2.one, 0.25f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Rereads the unlocked level, destroys the played level and its popups, and restores the
    /// select screen at the current m_LevelIndex.
    /// </summary>
    public void BackMain()
    {
        m_LevelNowMax = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow, string.Empty).ToInt();
        CloseLevelNow();
        RefreshLevel();

        m_MainBG.SetActive(true);

        m_PointerTrans.rotation = Quaternion.identity;
        m_LevelNextPrevs[0].enabled = m_LevelNextPrevs[1].enabled = false;

        WindowManager.Instance.CloseWindow(WindowName.Window_Bag, false);

        m_OpenTweener.Restart();
    }

    // 打开关卡
    public LevelBase OpenLevel(int levelIndex)
    {
        // The previous level and all popups are destroyed first, so only one level exists under
        // the root.
        CloseLevelNow();

        GameObject levelPrefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, $"L{levelIndex}");
        m_LevelNow = Instantiate(levelPrefab).GetComponent<LevelBase>();
        // Passing false keeps the prefab's local layout under the new parent.
        m_LevelNow.transform.SetParent(m_GameRoots[(int)GameRootType.LevelBG], false);
        m_LevelNow.Init();
        m_LevelNow.OnOpen();
        m_LevelIndex = levelIndex;

        // 让打开的Pannel正常显示
        MoveLevelPanel(m_LevelNow.m_RoomIndex);

        // 取消当前面板动画
        m_LevelNow.m_Trans.DOComplete();

        // Restart followed by Complete snaps the top bar into place without playing its drop-in.
        RefreshAchievement();
        m_TopTweener.Restart();
        m_TopTweener.Complete();
        m_LevelNowMax = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyLevelNow, string.Empty).ToInt();
        return m_LevelNow;
    }

    public void CloseLevelNow()
    {
        // Does nothing when no level is open.
        if (m_LevelNow == null) return;

        ClearPop();

        m_LevelNow.OnClose();
        Destroy(m_LevelNow.gameObject);
        m_LevelNow = null;
    }

    public T OpenPop<T>(string popName) where T : PopBase
    {
        // A popup is instantiated and given Init only on its first request; later calls reuse the
        // cached instance.
        if (!m_PopDic.TryGetValue(popName, out PopBase pop))
        {
            GameObject popPrefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, popName);
            pop = Instantiate(popPrefab).GetComponent<PopBase>();
            pop.transform.SetParent(m_GameRoots[(int)GameRootType.Pop], false);

            m_PopDic.Add(popName, pop);
            pop.Init();
        }
        pop.OnOpen();

        // Remove then Add moves a reopened name to the end, so it appears once and becomes
        // topmost.
        m_OpenedPop.Remove(popName);
        m_OpenedPop.Add(popName);

        m_PopCloseTrigger.enabled = true;
        return (T)pop;
    }

    public T GetPop<T>(string popName) where T : PopBase
    {
        if (!m_PopDic.TryGetValue(popName, out PopBase pop))
        {
            return null;
        }

        return (T)pop;
    }

    public void ClosePop(string popName)
    {
        if (!m_PopDic.TryGetValue(popName, out PopBase pop))
        {
            return;
        }

        // Popups that are already hidden are ignored and stay out of the order bookkeeping.
        if (!pop.gameObject.activeInHierarchy) return;

        pop.OnClose();

        m_OpenedPop.Remove(popName);

        // The close trigger stays active while other popups remain open.
        if (m_OpenedPop.Count > 0) return;

        m_PopCloseTrigger.enabled = false;
    }

    public void ClearPop()
    {
        // Each cached popup is closed if visible and then destroyed. Both collections are emptied,
        // so the next OpenPop creates a fresh instance.
        foreach (var pair in m_PopDic)
        {
            if (pair.Value.gameObject.activeInHierarchy)
            {
                pair.Value.OnClose();
            }
            Destroy(pair.Value.gameObject);
        }

        m_PopDic.Clear();
        m_OpenedPop.Clear();

        m_PopCloseTrigger.enabled = false;
    }

    public void Btn_ClosePop()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        ClosePop(m_OpenedPop[m_OpenedPop.Count - 1]);
    }

    // 关卡数刷新
    public void RefreshLevel()
    {
        RefreshAchievement();
        // The previous arrow is hidden at level 0.
        if (m_LevelIndex <= 0)
        {
            m_NextPrevs[1].enabled = false;
        }
        else
        {
            m_NextPrevs[1].enabled = true;
        }

        // The next arrow is hidden once the index passes either limit. With m_LevelNowMax 3, index
        // 3 still shows it and index 4 does not.
        if (m_LevelIndex > m_LevelMax || m_LevelIndex > m_LevelNowMax)
        {
            m_NextPrevs[0].enabled = false;
        }
        else
        {
            m_NextPrevs[0].enabled = true;
        }

        if (m_LevelIndex > m_LevelNowMax || m_LevelIndex > m_LevelMax)
        {
            // Past the last playable level, the slot shows the more-games text with literal "\n"
            // turned into line breaks.
            m_LevelNameText.text = LanguageManager.Instance.GetLanguage(LanguageID.GameMoreGame).Replace("\\n", "\n");
        }
        else
        {
            // The name is 1-based, so index 0 displays as 1.
            m_LevelNameText.text = LanguageManager.Instance.GetLanguage(LanguageID.GameLevelName).Replace("[num]", (m_LevelIndex + 1).ToString());
        }
    }

    // 成就刷新
    public void RefreshAchievement()
    {
        // Badge keys are the level prefab's m_LevelName plus "A" and the badge index. When the
        // prefab is missing, the prefix is empty.
        string levelPrefix = string.Empty;
        GameObject levelPrefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "L" + m_LevelIndex);
        if (levelPrefab != null)
        {
            levelPrefix = levelPrefab.GetComponent<LevelBase>().m_LevelName;
        }

        for (int i = 0; i < m_Achievements.Length; i++)
        {
            string keyName = levelPrefix + "A" + i;
            // An earned badge loads the sprite with the same key, shows it and plays the shine.
            // Other badges are hidden.
            if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, keyName, string.Empty).ToBool())
            {
                m_Achievements[i].sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, keyName);
                m_Achievements[i].enabled = true;
                m_AchievementShiny[i].Play();
            }
            else
            {
                m_Achievements[i].enabled = false;
            }
        }
    }

    public void GetAchievement(int index, string keyName)
    {
        // Unlike RefreshAchievement, this plays the reveal sequence for a freshly earned badge.
        m_Achievements[index].sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, keyName);
        m_Achievements[index].enabled = true;
        m_AchievementTweeners[index].Restart();
    }

    public void MoveLevelPanel(int index)
    {
        // Rooms run 0..3. Arrow 1 leads to the left neighbour and arrow 0 to the right, and each
        // shows only if that neighbour is in range and enabled in m_RoomEnable.
        int leftIndex = index - 1;
        int rightIndex = index + 1;

        if (leftIndex < 0)
        {
            m_LevelNextPrevs[1].enabled = false;
        }
        else if (!m_LevelNow.m_RoomEnable[leftIndex])
        {
            m_LevelNextPrevs[1].enabled = false;
        }
        else
        {
            m_LevelNextPrevs[1].enabled = true;
        }

        if (rightIndex > 3)
        {
            m_LevelNextPrevs[0].enabled = false;
        }
        else if (!m_LevelNow.m_RoomEnable[rightIndex])
        {
            m_LevelNextPrevs[0].enabled = false;
        }
        else
        {
            m_LevelNextPrevs[0].enabled = true;
        }

        m_LevelNow.m_RoomIndex = index;
        // The panel sits at X = (2 − room) × 750, so room 0 is at 1500, room 2 at 0 and room 3 at
        // −750.
        m_LevelNow.m_Trans.DOAnchorPosX((2 - m_LevelNow.m_RoomIndex) * 750, 0.25f).SetEase(Ease.Linear);
    }

    public void Btn_LevelNextPrev(int value)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        // value is added to the current room index; MoveLevelPanel recomputes both arrows.
        MoveLevelPanel(m_LevelNow.m_RoomIndex + value);
    }

    public void Btn_Start()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        // The slot past the unlocked levels opens the more-games link instead of a level.
        if (m_LevelIndex > m_LevelNowMax || m_LevelIndex > m_LevelMax)
        {
            Application.OpenURL(AppConst.MoreGameUrl);
            return;
        }
        // The intro is rewound before the level opens and the select background is hidden.
        m_OpenTweener.Rewind();
        OpenLevel(m_LevelIndex);
        m_MainBG.SetActive(false);
    }

    public void Btn_NextPrev(int value)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        // The index is bounded only through RefreshLevel hiding the arrows at the ends.
        m_LevelIndex += value;
        RefreshLevel();
    }

    public void Btn_Achievement(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        // enabled is set only for earned badges, by RefreshAchievement or GetAchievement.
        if (m_Achievements[index].enabled == true)
        {
            WindowManager.Instance.OpenWindow<Window_Achievement>(WindowName.Window_Achievement).ShowAchievement(m_Achievements[index].sprite);
        }
        else
        {
            UIRoot.Instance.ShowFloat(LanguageID.GameLackAchieve);
        }
    }

    public void Btn_Help()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        // Help is ignored on the more-games slot.
        if (m_LevelIndex > m_LevelNowMax || m_LevelIndex > m_LevelMax) return;

        WindowManager.Instance.OpenWindow<Window_Hint>(WindowName.Window_Hint);
    }

    public void Btn_Setting()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting);
    }

    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        Application.OpenURL(AppConst.LikeUrl);
    }

    public void Btn_Share()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        UIRoot.Instance.CaptureShare(() => { MyUtility.Share(); });
    }

    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        Application.OpenURL(AppConst.MoreGameUrl);
    }

    public void Btn_Store()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }

    public void Btn_HideGuide()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        // Shrinks the guide away and opens the hint window straight after.
        m_GuidTrans.DOScale(Vector2.zero, 0.25f);
        WindowManager.Instance.OpenWindow<Window_Hint>(WindowName.Window_Hint);
    }
}
