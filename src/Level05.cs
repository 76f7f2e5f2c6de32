/*
 * Drives level five's scene through DOTween sequences, sound effects and object toggles. Init sets
 * up a one-shot scale pulse on m_BoomTrans and a paused cry-sound sequence. Circle setters move
 * one of two highlight circles to a fixed anchor, and the flag passed to SetCirCle decides between
 * a delayed failure and a bag reward. Update pins the view to room 0 while that room is active and
 * otherwise plays the cry sound once on reaching room 1.
 */
using DG.Tweening;
using UnityEngine;

public class Level05 : LevelBase
{
	
	public GameObject m_goFight1;
	public GameObject m_goFight2;

	public GameObject m_goGamePanel;
	public GameObject m_goRole;
	public GameObject m_goRoleFailed;
	public GameObject m_goRoleUseConverter;
	public GameObject m_goRoleC;
	public GameObject m_goRoleCLaugh;
	public GameObject m_goRoleCFailed;

	public RectTransform m_rtSmallCircle;
	public RectTransform m_rtBigCircle;

	public RectTransform m_BoomTrans;
	
	/// <summary>
	/// Pulse built in Init: sound and scale-in at 1s, six 0.1s yoyo loops to 1.3 ending at 1.7s on
	/// scale 1, then shrink to zero by 1.8s.
	/// </summary>
	Sequence m_QMTweener;

	/// <summary>
	/// Created paused so it sounds only when Update reaches room 1; nulled on completion so it
	/// plays once.
	/// </summary>
	Sequence m_SeqCrySound;
	
	public override void Init()
	{
		base.Init();
		m_WindowBag.GetItem("L5Coin");
		
		m_QMTweener = DOTween.Sequence().InsertCallback(1f, () =>
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_qm);
		}).Insert(1f, m_BoomTrans.DOScale(Vector3.one, 0.1f))
		.Insert(1.1f, m_BoomTrans.DOScale(new Vector2(1.3f, 1.3f), 0.1f)
			.SetLoops(6, LoopType.Yoyo))
		.Insert(1.7f, m_BoomTrans.DOScale(Vector2.zero, 0.1f)).SetLoops(1, LoopType.Restart);

		m_SeqCrySound = DOTween.Sequence()
			.AppendCallback(()=>
			{
				SoundManager.Instance.PlayEffect(SoundName.effect_cry);
			}).Pause ();
	}
	
	public void OpenDoor()
	{
		m_WindowGame.MoveLevelPanel(0);
		// Stops the pulse so it cannot replay once the door is open.
		m_QMTweener.Pause();
		m_RoomEnable[0] = true;
	}
	
	public void SetL5BigCircleToCola()
	{
		// Cola, noodle and potato targets call SetCirCle without the flag, so each ends in the
		// failure branch there.
		SetCirCle(m_rtBigCircle, new Vector2(9, 94));
	}
	public void SetL5SmallCircleToCola()
	{
		SetCirCle(m_rtSmallCircle, new Vector2(4, 130));
	}
	
	public void SetL5BigCircleToNoodle()
	{
		SetCirCle(m_rtBigCircle, new Vector2(99, -131));
	}
	public void SetL5SmallCircleToNoodle()
	{
		SetCirCle(m_rtSmallCircle, new Vector2(96, -137));
	}
	
	public void SetL5BigCircleToPotato()
	{
		SetCirCle(m_rtBigCircle, new Vector2(-128, -145));
	}
	public void SetL5SmallCircleToPotato()
	{
		SetCirCle(m_rtSmallCircle, new Vector2(-128, -145));
	}
	
	public void SetL5BigCircleToChangHong()
	{
		// Only the big circle on these two targets passes true, adding an item instead of failing;
		// the small-circle versions still fail.
		SetCirCle(m_rtBigCircle, new Vector2(-171, 376), true);
		m_WindowBag.GetItem("L5ChangHong");
	}
	public void SetL5SmallCircleToChangHong()
	{
		SetCirCle(m_rtSmallCircle, new Vector2(-264, 385));
	}
	
	public void SetL5BigCircleToConverter()
	{
		SetCirCle(m_rtBigCircle, new Vector2(175, 334), true);
		m_WindowBag.GetItem("L5Converter");
	}
	public void SetL5SmallCircleToConverter()
	{
		SetCirCle(m_rtSmallCircle, new Vector2(269, 391));
	}
	
	/// <summary>
	/// Timeline: 0.5s move to pos, 0.5s wait, then at 1s either the laugh/failed poses with Failed,
	/// or nothing more; the game panel hides in both cases.
	/// </summary>
	void SetCirCle(RectTransform circle, Vector2 pos, bool next = false)
	{
		circle.gameObject.SetActive (true);
		if (!next) 
		{
			SoundManager.Instance.PlayEffect (SoundName.effect_dui);
		} else 
		{
			SoundManager.Instance.PlayEffect (SoundName.effect_get);
		}
		DOTween.Sequence().Append(circle.DOAnchorPos(pos, 0.5f)).AppendInterval(0.5f).AppendCallback(() =>
		{
			if (!next)
			{
				SoundManager.Instance.PlayEffect(SoundName.effect_laugh1);
				
				m_goRoleC.SetActive(false);
				m_goRoleCLaugh.SetActive(true);
				
				m_goRole.SetActive(false);
				m_goRoleFailed.SetActive(true);
				
				Failed(0, 0, 2f);
			}

			m_goGamePanel.SetActive(false);
		});
	}
	
	/// <summary>
	/// Same body as SetL5TwoCoins: turns off navigation entry 0 and closes rooms 1 and 2.
	/// </summary>
	public void SetL5Coin()
	{
		m_WindowGame.m_LevelNextPrevs[0].enabled = false;
		m_RoomEnable[1] = false;
		m_RoomEnable[2] = false;
	}

	public void SetL5TwoCoins()
	{
		m_WindowGame.m_LevelNextPrevs[0].enabled = false;
		m_RoomEnable[1] = false;
		m_RoomEnable[2] = false;
	}

	public void GetL5TwoCoins()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_defen);
	}

	public void SetL5ChangHong()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_jianchuqiao);

		GetAchieve(0);
		Success(2, 2, 3f);
		
		// Happy sound comes 1s after the success call.
		DOTween.Sequence().AppendInterval(1f).AppendCallback(() =>
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_happy);
		});
	}
	
	public void SetL5Converter()
	{
		Failed(0, 0, 5f);
		GetAchieve(2);

		SoundManager.Instance.PlayEffect(SoundName.effect_atmbianshen);
		SoundManager.Instance.PlayEffect(SoundName.effect_djatm);
		// Pose swap runs 3s in, while Failed was given 5f.
		DOTween.Sequence().AppendInterval(3f).AppendCallback(() =>
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_laugh1);
			m_goRoleC.SetActive(false);
			m_goRoleCLaugh.SetActive(true);
			
			m_goRoleUseConverter.SetActive(false);
			m_goRoleFailed.SetActive(true);
		});
	}
	
	public void OnClickRoleC()
	{
		GetAchieve(1);
		Failed(0, 0, 4f);
		SoundManager.Instance.PlayEffect(SoundName.effect_fight);
		DOTween.Sequence().AppendInterval(2f).AppendCallback(() =>
		{
			// Stops the fight sound before the cry so the two do not overlap.
			SoundManager.Instance.StopEffect();
            SoundManager.Instance.PlayEffect(SoundName.effect_cry);
			m_goFight1.SetActive(false);
			m_goFight2.SetActive(true);
		});
	}

	/// <summary>
	/// Runs every frame; room 0 re-applies the room locks and panel position each frame and returns
	/// early, so the cry check runs only in other rooms.
	/// </summary>
	void Update()
	{
		if (m_RoomIndex == 0)
		{
			m_RoomEnable[1] = false;
			m_RoomEnable[2] = false;
			m_WindowGame.MoveLevelPanel(0);
			return;
		}

		if (m_RoomIndex == 1 && m_SeqCrySound != null)
		{
			m_SeqCrySound.Play().OnComplete(()=>
			{
				m_SeqCrySound = null;
			});
		}
		
	}
	
}
