using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI根节点: the window panels by Depth, the loading backdrop that blocks input, and the float text.
/// </summary>
public class UIRoot : MonoBehaviour 
{
	public static UIRoot Instance { get; private set; }

	// 窗口层级, indexed by Depth
	public Transform[] m_WindowPanels;
	// 加载遮罩
	public Image m_LoadingBG;
	// 顶部留空
	public float m_UpPos;
	// 飘字
	public Text m_FloatText;

	void Awake()
	{
		Instance = this;
		m_FloatText.gameObject.SetActive(false);
	}

	public void ShowFloat(LanguageID languageID)
	{
		m_FloatText.text = LanguageManager.Instance.GetLanguage(languageID);
		m_FloatText.gameObject.SetActive(true);
		m_FloatText.rectTransform.DOKill();
		m_FloatText.rectTransform.anchoredPosition = Vector2.zero;
		m_FloatText.rectTransform.DOAnchorPosY(200, 1.5f).SetUpdate(true).OnComplete(() =>
		{
			m_FloatText.gameObject.SetActive(false);
		});
	}

	public void HideLoading()
	{
		m_LoadingBG.raycastTarget = false;
	}

	// 截屏分享: the capture is written at the end of the frame, so the action waits one frame for it
	public void CaptureShare(Action callBack)
	{
		ScreenCapture.CaptureScreenshot("ScreenShot.jpg");
		CoroutineManager.Instance.DelayFrame(callBack);
	}
}
