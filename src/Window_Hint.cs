/*
 * Shows step-by-step hint pictures and text for a level. It uses the level being played, starting
 * at its current step, or, on the select screen, the prefab for the selected index, starting at
 * step 0. Each hint is keyed as level name + "H" + step. A hint shows only if the global unlock
 * flag or that hint's own flag is saved; otherwise the window closes and the player is routed to a
 * reward ad, an appraise prompt or a watch-ad prompt, whose callback saves the flag and calls
 * RefreshHint again. While a hint is visible, timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Hint : WindowBase
{
    public Image m_HintPic;
    public Image[] m_NextPrevs;

    public Image m_WatchADSign;

    public Text m_HintText;

    private Window_Game m_WindowGame;

    // 当前关卡
    private string m_LevelName;
    // 当前关卡提示数
    private int m_HintIndex;
    // 当前关卡提示总数
    private int m_HintMax;
    public override void Init()
    {
        base.Init();

        // The game window is looked up once and reused for every open.
        m_WindowGame = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);
    }

    /// <summary>
    /// base.OnOpen is not called here. RefreshHint calls it only after an unlocked hint is filled
    /// in.
    /// </summary>
    public override void OnOpen()
    {
        var level = m_WindowGame.m_LevelNow;
        if (level == null)
        {
            // 加载关卡预制
            GameObject levelPrefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, $"L{m_WindowGame.m_LevelIndex}");
            if (levelPrefab == null)
            {
                // Without a prefab the window does not show.
                return;
            }

            // The prefab's component is read for its name and step count without instantiating it.
            level = levelPrefab.GetComponent<LevelBase>();
            m_HintIndex = 0;
        }
        else
        {
            m_HintIndex = level.m_StepNow;
        }

        m_LevelName = level.m_LevelName;
        m_HintMax = level.m_StepMax;

        RefreshHint();
    }

    public override void OnClose()
    {
        base.OnClose();

        Time.timeScale = 1f;

        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeyGuide, true.ToString());
    }

    public void GetHintCallback(string keyName)
    {
        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, keyName, true.ToString());
        RefreshHint();
    }

    public void RefreshHint()
    {
        string keyName = m_LevelName + "H" + m_HintIndex;
        if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyGetHint, string.Empty).ToBool() == false &&
            GameDataManager.GetSerializeData(AppConst.GameGlobalFile, keyName, string.Empty).ToBool() == false)
        {
            // Closing also resets timeScale to 1 and saves KeyGuide.
            OnClose();
            // With KeyTipAD set, the reward ad plays directly when appraise is hidden or already
            // done, and the appraise prompt appears otherwise. Without KeyTipAD, the watch-ad
            // prompt appears.
            if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyTipAD, string.Empty).ToBool() == true)
            {
                if (AppConst.HideAppraise)
                {
                    AdManager.Instance.ShowRewardAd(() =>
                    {
                        GetHintCallback(keyName);
                    });
                }
                else
                {
                    if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyAppraise, string.Empty).ToBool() == true)
                    {
                        AdManager.Instance.ShowRewardAd(() =>
                        {
                            GetHintCallback(keyName);
                        });
                    }
                    else
                    {
                        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAppraise(keyName, () =>
                        {
                            GetHintCallback(keyName);
                        });
                    }
                }
            }
            else
            {
                WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowWatchAD(keyName, () =>
                {
                    GetHintCallback(keyName);
                });
            }

            return;
        }

        m_HintPic.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, keyName);
        m_HintText.text = LanguageManager.Instance.GetLanguage(keyName);

        if (m_HintIndex <= 0)
        {
            m_NextPrevs[1].enabled = false;
        }
        else
        {
            m_NextPrevs[1].enabled = true;
        }

        // The last step hides the next arrow. With m_HintMax 3, step 2 is the last.
        if (m_HintIndex >= m_HintMax - 1)
        {
            m_NextPrevs[0].enabled = m_WatchADSign.enabled = false;
        }
        else
        {
            m_NextPrevs[0].enabled = true;
            // The ad sign marks a locked next step and is hidden under the global unlock.
            if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyGetHint, string.Empty).ToBool())
            {
                m_WatchADSign.enabled = false;
            }
            else
            {
                if (GameDataManager.GetSerializeData(AppConst.GameGlobalFile, m_LevelName + "H" + (m_HintIndex + 1), string.Empty).ToBool())
                {
                    m_WatchADSign.enabled = false;
                }
                else
                {
                    m_WatchADSign.enabled = true;
                }
            }
        }
        // The game is paused before the window is shown.
        Time.timeScale = 0f;
        base.OnOpen();
    }

    public void Btn_NextPrev(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);

        // Moving to a locked step makes RefreshHint close the window and start the unlock flow.
        m_HintIndex += index;
        RefreshHint();
    }
}
