/*
 * Plays a machine-and-magnifier level. OnOpen starts two endless tweens on the machine, a vertical
 * bob and a horizontal shake, and keeps them so later handlers can pause or replace them. On the
 * success path, OnClickMachineCorrect fades through black to reveal the store scene and magnifier,
 * and SetL23MagnifyCorrect plays the success animation. OnClickMachine and SetL23MagnifyWrong are
 * failing branches. The loading background image serves both as an input blocker and as a
 * full-screen fade overlay.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level023 : LevelBase
{
	public GameObject m_goGetL23Magnify;
	public RectTransform m_rtThink;
	public RectTransform m_rtMachine;
	public GameObject m_goMachineBroken;
	public GameObject m_goRoleScared;
	public RectTransform m_rtRoleInStore;
	public Image[] m_imgRoleStone;
	public GameObject m_goRoleBoom;
	public Image[] m_imgSunMoon;
	public Image[] m_imgMagnifyLight;
	public Image[] m_imgYinYang;
	public RectTransform m_rtChat;
	public GameObject m_goCat;

	/// <summary>
	/// The bob tween, paused by either machine click handler.
	/// </summary>
	Tweener m_twMachine;
	/// <summary>
	/// The shake tween; the spanner pauses it, and OnClickMachine rewinds it and stores a wider one
	/// in its place.
	/// </summary>
	Tweener m_twShake;

	public override void OnOpen()
	{
		base.OnOpen();
		m_rtChat.localScale = Vector3.zero;
		DOTween.Sequence()
			.AppendInterval(1f)
			.AppendCallback(() =>
			{
				m_rtThink.DOScale(Vector3.one, 0.25f);
			});
		// Moves between the starting y and -120, 1 s each way, linearly.
		m_twMachine = m_rtMachine.DOAnchorPosY(-120f, 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		// Shake of strength 50 on x only, vibrato 10 and randomness 0, restarting every 0.2 s.
		m_twShake = m_rtMachine.DOShakeAnchorPos(0.2f, new Vector2(50f, 0f), 10, 0f).SetLoops(-1);
	}

	public override void OnClose()
	{
		base.OnClose();
		Window_Result result = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
		if (result != null)
		{
			result.ShowSpecial(0);
		}
	}

	public void OnClickThink()
	{
		UIRoot.Instance.m_LoadingBG.raycastTarget = true;
		// Disables room 2 and enables room 0 in the inherited list, in step with moving the panel
		// to room 0.
		m_RoomEnable[2] = false;
		m_RoomEnable[0] = true;
		m_WindowGame.MoveLevelPanel(0);
		// Input stays blocked for about 2 s: a 0.5 s wait, 0.25 s bubble in, 1 s hold and 0.25 s
		// out, after which the cat is hidden and clicks resume.
		DOTween.Sequence()
			.AppendInterval(0.5f)
			.Append(m_rtChat.DOScale(Vector3.one, 0.25f))
			.AppendInterval(1f)
			.Append(m_rtChat.DOScale(Vector3.zero, 0.25f))
			.AppendCallback(() =>
			{
				m_goCat.SetActive(false);
				UIRoot.Instance.m_LoadingBG.raycastTarget = false;
			});
	}

	public void SetL23Spanner()
	{
		m_twShake.Pause();
	}

	public void OnClickMachineCorrect()
	{
		UIRoot.Instance.m_LoadingBG.raycastTarget = true;
		m_twMachine.Pause();
		// The overlay fades to opaque black over 1 s, the scene is swapped while it is hidden,
		// then it fades to transparent white over 1 s before input is enabled again.
		DOTween.Sequence().Append(UIRoot.Instance.m_LoadingBG.DOColor(Color.black, 1f)).AppendCallback(() =>
		{
			m_rtMachine.gameObject.SetActive(false);
			m_goGetL23Magnify.SetActive(true);
			m_imgRoleStone[0].gameObject.SetActive(true);
			m_imgSunMoon[0].gameObject.SetActive(true);
		}).Append(UIRoot.Instance.m_LoadingBG.DOColor(new Color(1f, 1f, 1f, 0f), 1f)).AppendCallback(() =>
		{
			m_rtRoleInStore.DOAnchorPosY(-50f, 0.5f);
			UIRoot.Instance.m_LoadingBG.raycastTarget = false;
		});
	}

	public void SetL23MagnifyCorrect()
	{
		GetAchieve(0);
		Success(2, 2, 6f, null);
		// Two rounds of light and yin-yang fades, each a 0.5 s step in order; the overlay is
		// dimmed to 20% black in the first magic callback and cleared in the second.
		DOTween.Sequence().AppendCallback(() =>
		{
			m_imgMagnifyLight[0].gameObject.SetActive(true);
		}).Append(m_imgMagnifyLight[1].DOFade(1f, 0.5f)).Append(m_imgYinYang[0].DOFade(1f, 0.5f))
		.AppendCallback(() =>
		{
			UIRoot.Instance.m_LoadingBG.DOColor(new Color(0f, 0f, 0f, 0.2f), 1f);
			SoundManager.Instance.PlayEffect(SoundName.effect_magic);
			m_imgSunMoon[0].DOFade(0f, 0.5f);
			m_imgMagnifyLight[1].DOFade(0f, 0.5f);
		}).Append(m_imgSunMoon[1].DOFade(1f, 0.5f)).Append(m_imgMagnifyLight[0].rectTransform.DOAnchorPosY(-55f, 0.5f))
		.Append(m_imgMagnifyLight[1].DOFade(1f, 0.5f)).Append(m_imgYinYang[1].DOFade(1f, 0.5f))
		.AppendCallback(() =>
		{
			UIRoot.Instance.m_LoadingBG.color = new Color(1f, 1f, 1f, 0f);
			SoundManager.Instance.PlayEffect(SoundName.effect_magic);
			m_imgMagnifyLight[0].gameObject.SetActive(false);
			m_imgSunMoon[1].DOFade(0f, 0.5f);
		}).AppendInterval(0.5f).AppendCallback(() =>
		{
			m_imgRoleStone[0].gameObject.SetActive(false);
			m_imgRoleStone[1].gameObject.SetActive(true);
			SoundManager.Instance.PlayEffect(SoundName.effect_freeze);
		}).AppendInterval(0.5f).AppendCallback(() =>
		{
			m_imgRoleStone[1].gameObject.SetActive(false);
			m_imgRoleStone[2].gameObject.SetActive(true);
			m_imgRoleStone[3].gameObject.SetActive(true);
			SoundManager.Instance.PlayEffect(SoundName.effect_broken);
			SoundManager.Instance.PlayEffect(SoundName.effect_wohe);
			// Each tween has its own ease: out on the rise, linear on the spin, in on the fall.
			DOTween.Sequence().Insert(0f, m_imgRoleStone[2].rectTransform.DOAnchorPosY(140f, 0.5f).SetEase(Ease.OutExpo))
				.Insert(0f, m_imgRoleStone[2].rectTransform.DORotate(new Vector3(0f, 0f, -360f), 1f, RotateMode.FastBeyond360).SetEase(Ease.Linear))
				.Insert(0.5f, m_imgRoleStone[2].rectTransform.DOAnchorPosY(-144f, 0.5f).SetEase(Ease.InExpo));
		});
	}

	public void OnClickMachine()
	{
		GetAchieve(1);
		Failed(0, 0, 3f, null);
		m_twMachine.Pause();
		// Rewinding resets the old shake's offset before a shake of strength 100 replaces it in
		// the field.
		m_twShake.Rewind(true);
		m_twShake = m_rtMachine.DOShakeAnchorPos(0.2f, new Vector2(100f, 0f), 10, 0f).SetLoops(-1);
		m_rtMachine.DOAnchorPosY(-200f, 0.5f).SetEase(Ease.InExpo).OnComplete(() =>
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_land);
			m_rtMachine.gameObject.SetActive(false);
			m_goMachineBroken.SetActive(true);
			m_goRoleScared.SetActive(true);
		});
	}

	public void SetL23MagnifyWrong()
	{
		GetAchieve(2);
		Failed(0, 0, 2f, null);
		m_rtRoleInStore.gameObject.SetActive(false);
		m_goRoleBoom.SetActive(true);
		SoundManager.Instance.PlayEffect(SoundName.effect_dui);
	}
}
