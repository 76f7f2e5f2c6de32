/*
 * Runs a level with an opening cut scene and three endings. OnOpen blocks input through the
 * loading background for the 3 s of the intro and releases it in the final callback. SetL17Cloak
 * reports success and steps through three m_rtQiyu frames. OnClickDBL and SetL17Sowrd report
 * failure, each with its own role animation. OpenTV and ChangeTV switch between the two m_goTVOpen
 * states.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level017 : LevelBase
{
	public override void OnOpen()
	{
		base.OnOpen();
		UIRoot.Instance.m_LoadingBG.raycastTarget = true;
		SoundManager.Instance.PlayEffect(SoundName.effect_fall2, 1f, false);
		// This drop runs alongside the sequence below. When the drop ends, the studying role is
		// swapped for the scared one.
		this.m_rtRoleCSitDown.DOAnchorPosY(100f, 0.66f, false).SetEase(Ease.InQuart).OnComplete(delegate()
		{
			this.m_goRoleStudy.SetActive(false);
			this.m_rtRoleScared.gameObject.SetActive(true);
		});
		// The sword falls to y 80 while spinning 1440 degrees, which is four turns, both over 1 s.
		// The later callbacks fire at 1 s, 1.5 s, 2 s and 3 s of the same timeline.
		DOTween.Sequence().Insert(0f, this.m_rtL17Sowrd.DOAnchorPosY(80f, 1f, false).SetEase(Ease.InQuart)).Insert(0f, this.m_rtL17Sowrd.DORotate(new Vector3(0f, 0f, 1440f), 1f, RotateMode.FastBeyond360)).InsertCallback(1f, delegate()
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_jianchuqiao, 1f, false);
		}).InsertCallback(1.5f, delegate()
		{
			this.m_imgMagicDoor.DOFade(1f, 0.5f);
		}).InsertCallback(2f, delegate()
		{
			// The scared role is moved and mirrored. The scale (-1, 1, 1) times 0.8 gives (-0.8,
			// 0.8, 0.8), so it faces the other way at 80 percent size.
			this.m_rtRoleScared.anchoredPosition = new Vector3(110f, -130f);
			this.m_rtRoleScared.localScale = new Vector3(-1f, 1f, 1f) * 0.8f;
			this.m_rtDBL.DOAnchorPosX(0f, 1f, false);
		}).InsertCallback(3f, delegate()
		{
			UIRoot.Instance.m_LoadingBG.raycastTarget = false;
		});
	}

	public void OpenTV()
	{
		this.m_goTVOpen[0].SetActive(true);
		// The pop-up is closed and the bag selection cleared, so the remote does not stay selected
		// after use.
		this.m_WindowGame.ClosePop("L17TVRemote");
		this.m_WindowBag.UnSelectItem();
	}

	public void ChangeTV()
	{
		this.m_goTVOpen[0].SetActive(false);
		this.m_goTVOpen[1].SetActive(true);
	}

	public void SetL17Cloak()
	{
		base.GetAchieve(0);
		// Success is reported before the animation. The frames then change one second apart: frame
		// 0 to 1 at 1 s, then 1 to 2 at 2 s, along with the final role swap.
		base.Success(2, 2, 4f, null);
		DOTween.Sequence().AppendInterval(1f).AppendCallback(delegate()
		{
			this.m_rtQiyu[0].gameObject.SetActive(false);
			this.m_rtQiyu[1].gameObject.SetActive(true);
			SoundManager.Instance.PlayEffect(SoundName.effect_dida, 1f, false);
		}).AppendInterval(1f).AppendCallback(delegate()
		{
			this.m_rtQiyu[1].gameObject.SetActive(false);
			this.m_rtQiyu[2].gameObject.SetActive(true);
			this.m_rtDBL.gameObject.SetActive(false);
			this.m_goDBLDown.SetActive(true);
			this.m_rtRoleScared.gameObject.SetActive(false);
			this.m_goRolePraise.SetActive(true);
		});
	}

	public void OnClickDBL()
	{
		base.GetAchieve(1);
		base.Failed(0, 0, 3f, null);
		this.m_rtRoleScared.gameObject.SetActive(false);
		this.m_rtRoleRun.gameObject.SetActive(true);
		// The scared role is replaced by the running one, which moves to (270, 30) after a 0.5 s
		// pause. The laugh sound follows 0.5 s after the swap.
		DOTween.Sequence().AppendInterval(0.5f).Append(this.m_rtRoleRun.DOAnchorPos(new Vector2(270f, 30f), 0.5f, false)).AppendCallback(delegate()
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_dida, 1f, false);
			this.m_rtRoleRun.gameObject.SetActive(false);
			this.m_rtRoleFailed.SetActive(true);
			this.m_rtDBL.gameObject.SetActive(false);
			this.m_goDBLHappy.SetActive(true);
		}).AppendInterval(0.5f).AppendCallback(delegate()
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_laugh2, 1f, false);
		});
	}

	public void SetL17Sowrd()
	{
		base.GetAchieve(2);
		base.Failed(0, 0, 4f, null);
		DOTween.Sequence().AppendInterval(0.5f).Append(this.m_rtRoleCTyrael.DOAnchorPos(new Vector2(300f, 60f), 0.5f, false)).AppendCallback(delegate()
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_dida, 1f, false);
			this.m_rtRoleCTyrael.gameObject.SetActive(false);
			this.m_goRoleCTyraelDown.SetActive(true);
			this.m_rtDBL.gameObject.SetActive(false);
			this.m_goDBLHappy.SetActive(true);
		}).AppendInterval(0.5f).AppendCallback(delegate()
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_laugh2, 1f, false);
		});
	}

	public RectTransform m_rtRoleCSitDown;

	public RectTransform m_rtL17Sowrd;

	public GameObject m_goRoleStudy;

	public RectTransform m_rtRoleScared;

	public GameObject m_goRolePraise;

	public RectTransform m_rtRoleRun;

	public GameObject m_rtRoleFailed;

	public Image m_imgMagicDoor;

	public RectTransform m_rtDBL;

	public GameObject m_goDBLHappy;

	public GameObject m_goDBLDown;

	public RectTransform m_rtRoleCTyrael;

	public GameObject m_goRoleCTyraelDown;

	public RectTransform[] m_rtQiyu;

	public GameObject[] m_goTVOpen;
}
