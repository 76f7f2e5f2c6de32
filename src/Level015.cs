/*
 * Runs one puzzle level. Init starts a one-shot pulse on m_BoomTrans. OpenDoor slides m_imgMingRen
 * aside and only then makes it and m_imgMingRenScorll clickable. SetL15Scroll reports success.
 * SetL15Symbol and SetL15SymbolYan go through Wrong, and SetL15SymbolWu and scroll clicks go
 * through Fight; both of those report failure, while SetL15SymbolMu only swaps in the happy image
 * and slides it away. Wrong sets m_bMingRenSad, and that flag makes every later Fight call return
 * at once.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level015 : LevelBase
{
	public override void Init()
	{
		base.Init();
		// The sequence plays once. At 1 s the sound plays and the transform grows to full size.
		// Six 0.1 s yoyo half-loops from 1.1 s bounce it to 1.3 and back three times. At 1.7 s it
		// shrinks to zero.
		this.m_QMTweener = DOTween.Sequence().InsertCallback(1f, delegate()
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_qm, 1f, false);
		}).Insert(1f, this.m_BoomTrans.DOScale(Vector3.one, 0.1f)).Insert(1.1f, this.m_BoomTrans.DOScale(new Vector2(1.3f, 1.3f), 0.1f).SetLoops(6, LoopType.Yoyo)).Insert(1.7f, this.m_BoomTrans.DOScale(Vector2.zero, 0.1f)).SetLoops(1, LoopType.Restart);
	}

	public void OpenDoor()
	{
		// The m_bOpened gate makes the slide and the raycast unlock happen only on the first call.
		if (!this.m_bOpened)
		{
			this.m_bOpened = true;
			this.m_imgMingRen.rectTransform.DOAnchorPosX(-330f, 1f, false).OnComplete(delegate()
			{
				this.m_imgMingRen.raycastTarget = true;
				this.m_imgMingRenScorll.raycastTarget = true;
			});
			// The pulse is paused and its target forced to zero, so a door opened mid-pulse leaves
			// nothing visible.
			this.m_QMTweener.Pause<Sequence>();
			this.m_BoomTrans.DOScale(Vector2.zero, 0.1f);
		}
	}

	public void SetL15Scroll()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_yfs, 1f, false);
		base.GetAchieve(0);
		base.Success(1, 1, 4f, null);
		DOTween.Sequence().Append(this.m_imgFog.rectTransform.DOScale(Vector3.one * 3f, 1f).SetEase(Ease.OutBack)).AppendCallback(delegate()
		{
			this.m_goRoleShadow.SetActive(true);
		}).AppendCallback(delegate()
		{
			this.m_imgFog.DOFade(0f, 1f);
		});
	}

	public void OnClickScroll()
	{
		// With one of these three items selected the click does nothing here; with no selection or
		// any other item, it fights.
		if (this.m_WindowBag.m_SelectedItem != null && (this.m_WindowBag.m_SelectedItem.m_Info.m_ItemName.Equals("L15Symbol") || this.m_WindowBag.m_SelectedItem.m_Info.m_ItemName.Equals("L15SymbolYan") || this.m_WindowBag.m_SelectedItem.m_Info.m_ItemName.Equals("L15SymbolMu")))
		{
			return;
		}
		this.Fight();
	}

	public void SetL15SymbolMu()
	{
		this.m_imgMingRenScorll.enabled = false;
		this.m_imgMingRen.enabled = false;
		this.m_imgMingRenHappy.enabled = true;
		DOTween.Sequence().AppendInterval(1f).Append(this.m_imgMingRenHappy.rectTransform.DOAnchorPosX(-1000f, 3f, false));
	}

	public void SetL15Symbol()
	{
		this.Wrong();
	}

	public void SetL15SymbolYan()
	{
		this.Wrong();
	}

	public void SetL15SymbolWu()
	{
		this.Fight();
	}

	private void Fight()
	{
		// After Wrong has run, the failure state shown by Wrong is kept and no second failure is
		// reported.
		if (this.m_bMingRenSad)
		{
			return;
		}
		SoundManager.Instance.PlayEffect(SoundName.effect_dida, 1f, false);
		this.m_imgMingRen.enabled = false;
		this.m_imgMingRenFight.enabled = true;
		this.m_goRoleHit.SetActive(true);
		base.GetAchieve(2);
		base.Failed(0, 0, 2f, null);
	}

	private void Wrong()
	{
		// The flag is set first, so any Fight triggered later is ignored.
		this.m_bMingRenSad = true;
		base.GetAchieve(1);
		base.Failed(0, 0, 3f, null);
		this.m_imgMingRenScorll.enabled = false;
		this.m_imgMingRen.enabled = false;
		this.m_imgMingRenSad.enabled = true;
		DOTween.Sequence().AppendInterval(1f).Append(this.m_imgMingRenSad.rectTransform.DOAnchorPosX(-1000f, 4f, false));
	}

	public Image m_imgMingRen;

	public Image m_imgMingRenScorll;

	public Image m_imgMingRenHappy;

	public Image m_imgMingRenSad;

	public Image m_imgMingRenFight;

	public GameObject m_goRoleHit;

	public GameObject m_goRoleShadow;

	public Image m_imgFog;

	public RectTransform m_BoomTrans;

	private Sequence m_QMTweener;

	private bool m_bOpened;

	private bool m_bMingRenSad;
}
