using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面基类 of windows, levels and pops: opening shows the object and rewrites its language texts,
/// closing hides it. Each language text is keyed by its object's name.
/// </summary>
public class GameBase : MonoBehaviour
{
    // 多语言文本
    public Text[] m_LnaguageTexts;

    public virtual void Init()
    {
    }

    public virtual void OnOpen()
    {
        gameObject.SetActive(true);
        RefreshLanguage();
    }

    public virtual void OnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Rewrites each text whose object name is a key of the language table.
    /// </summary>
    public void RefreshLanguage()
    {
        for (int i = 0; i < m_LnaguageTexts.Length; i++)
        {
            if (LanguageManager.Instance.ContainsKey(m_LnaguageTexts[i].name))
            {
                m_LnaguageTexts[i].text = LanguageManager.Instance.GetLanguage(m_LnaguageTexts[i].name);
            }
        }
    }
}
