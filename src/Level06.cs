/*
 * Runs level six, where the ending depends on two flags set before the door opens: m_bLockUsed
 * from SetL6Lock and m_bKeyHide from KeyHideFinished. Both KeyHideFinished and the base TimeFinish
 * override show the broken door and call OpenDoor. OpenDoor picks one of three timed sequences:
 * success when both flags are set, a long failure when only the lock was used, and a short failure
 * when the lock was not used. Each sequence starts with role B sliding to x 110 over 1s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level06 : LevelBase
{
	
	public GameObject m_goMidDrawer;
	public GameObject m_goKey;
	public GameObject m_goLockUsed;
	public GameObject m_goRole;
	public GameObject m_goRoleTurnAround;
	public GameObject m_goRoleScared;
	public GameObject m_goPlayGame;
	public GameObject m_goRolePlayGame;
	public GameObject m_goRolePryingLock;
	public GameObject m_goRoleWuNai;
		
	public RectTransform m_rtRoleB;
	public RectTransform m_rtRoleBSad;
	public GameObject m_goRoleBPoint;

	public RectTransform m_BoomTrans;	
	public GameObject m_goBrokenDoor;
	
	Sequence m_QMTweener;
	/// <summary>
	/// Set only by KeyHideFinished; read by OpenDoor to choose between the success and the long
	/// failure ending.
	/// </summary>
	bool m_bKeyHide;
	/// <summary>
	/// Once true, the middle drawer is hidden and DrawerMid stops toggling it.
	/// </summary>
	bool m_bLockUsed;
	
	public override void Init()
	{
		base.Init();
		m_QMTweener = DOTween.Sequence().InsertCallback(1f, () =>
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_qm);
		}).Insert(1f, m_BoomTrans.DOScale(Vector3.one, 0.1f))
			.Insert(1.1f, m_BoomTrans.DOScale(new Vector2(1.3f, 1.3f), 0.1f)
				.SetLoops(6, LoopType.Yoyo))
			.Insert(1.7f, m_BoomTrans.DOScale(Vector2.zero, 0.1f)).SetLoops(1, LoopType.Restart);
	}
	
	public void SetL6Lock()
	{
		m_goMidDrawer.SetActive(false);
		m_bLockUsed = true;
	}
	
	public void KeyHideFinished()
	{
		m_WindowGame.MoveLevelPanel(1);
		// Set before calling OpenDoor, which reads it; a timer finish reaches OpenDoor with it
		// still false.
		m_bKeyHide = true;
		
		m_goBrokenDoor.SetActive(true);
		SoundManager.Instance.PlayEffect(SoundName.effect_gm);
		OpenDoor();
	}
	
	public override void TimeFinish()
	{
		m_goBrokenDoor.SetActive(true);
		SoundManager.Instance.PlayEffect(SoundName.effect_gm);
		OpenDoor();
	}

	public void DrawerMid()
	{
		if (!m_bLockUsed)
		{
			m_goMidDrawer.SetActive(!m_goMidDrawer.activeSelf);
		}
	}
	
	public void OpenDoor()
	{
		m_QMTweener.Pause();
		// Stops and hides the pulse built in Init before any ending plays.
		m_BoomTrans.gameObject.SetActive(false);
		if (m_bLockUsed)
		{
			if(m_bKeyHide)
			{
				GetAchieve(0);
				// Success timeline: 1s slide, swap poses, 1s later show the sad role B, 0.5s later
				// it slides to x -100 over 1s.
				Success(1, 1, 4f);
				
				DOTween.Sequence().Append(m_rtRoleB.DOAnchorPosX(110, 1f)).AppendCallback(() =>
				{
					m_goRole.SetActive(false);
					m_goMidDrawer.SetActive(false);
					m_WindowGame.MoveLevelPanel(2);
					m_rtRoleB.gameObject.SetActive(false);
					m_goRoleBPoint.SetActive(true);
					m_goRoleWuNai.SetActive(true);
				}).AppendInterval(1f).AppendCallback(()=>
				{
					m_goRoleBPoint.SetActive(false);
					m_rtRoleBSad.gameObject.SetActive(true);
				}).AppendInterval(0.5f).AppendCallback(() =>
				{
					m_rtRoleBSad.DOAnchorPosX(-100, 1f);
				});
			}
			else
			{
				Failed(0, 0, 8f);
				GetAchieve(1);
				
				// Callbacks fire at 1, 2, 3, 4, 4.75, 5.5 and 6.25s: prying the lock, playing the
				// game, turning around twice, then playing again; Failed is given 8f.
				DOTween.Sequence().Append(m_rtRoleB.DOAnchorPosX(110, 1f)).AppendCallback(() =>
				{
					m_goRole.SetActive(false);
					m_goMidDrawer.SetActive(false);
					SoundManager.Instance.PlayEffect(SoundName.effect_dui);
					m_rtRoleB.gameObject.SetActive(false);
					m_goRoleBPoint.SetActive(true);
					m_goRoleScared.SetActive(true);
					m_WindowGame.MoveLevelPanel(2);
				}).AppendInterval(1f).AppendCallback(()=>
				{
					m_goRoleScared.SetActive(false);
					m_rtRoleB.gameObject.SetActive(false);
					m_goRolePryingLock.SetActive(true);
					m_WindowGame.MoveLevelPanel(2);
					m_goKey.SetActive(false);
				}).AppendInterval(1f).AppendCallback(()=>
				{
					m_goLockUsed.SetActive(false);	
					m_goRolePryingLock.SetActive(false);
					m_goRoleBPoint.SetActive(false);
					
					m_goPlayGame.SetActive(true);
					m_goRole.SetActive(true);
					SoundManager.Instance.PlayEffect(SoundName.effect_mxd);
				}).AppendInterval(1f).AppendCallback(()=>
				{
					// Alternating m_goRole and m_goRoleTurnAround at 0.75s steps makes the role
					// look back twice before settling.
					m_goRole.SetActive(false);
					m_goRoleTurnAround.SetActive(true);
				}).AppendInterval(0.75f)
				.AppendCallback(()=>
				{
					m_goRole.SetActive(true);
					m_goRoleTurnAround.SetActive(false);
				}).AppendInterval(0.75f)
				.AppendCallback(()=>
				{
					m_goRole.SetActive(false);
					m_goRoleTurnAround.SetActive(true);
				}).AppendInterval(0.75f)
				.AppendCallback(()=>
				{
					m_goRoleTurnAround.SetActive(false);
					m_goRolePlayGame.SetActive(true);
				});
			}
		}
		else
		{
			// Lock never used: role B slides in and the role is already shown playing the game.
			GetAchieve(2);
			Failed(0, 0, 3f);
			
			DOTween.Sequence().Append(m_rtRoleB.DOAnchorPosX(110, 1f)).AppendCallback(() =>
			{
				m_goRole.SetActive(false);
				m_goMidDrawer.SetActive(false);
				m_goPlayGame.SetActive(true);
				m_goRolePlayGame.SetActive(true);
				SoundManager.Instance.PlayEffect(SoundName.effect_mxd);
				m_rtRoleB.gameObject.SetActive(false);
				m_WindowGame.MoveLevelPanel(2);
			});
		}
	}
}
