/*
 * Runs level seven's sorting task through boolean flags. Each sort action sets its flag and calls
 * Correct, which checks every flag on each call. Success needs the task accepted via OnClickRoleE,
 * all four waste types sorted and HelpRoleE done. Sorting all four without accepting gives a
 * failure instead. Wrong and Throw lead to other failures, and both trash pickups are needed to
 * open room 0.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level07 : LevelBase
{
	public RectTransform m_ChatMom;
	
	public GameObject[] m_ChatRoleE;
		
	public GameObject m_goRoleE;
	public GameObject m_goRoleEBlame;
	public GameObject m_goRoleEAttack;
	public GameObject m_goRoleEPraise;
	public GameObject m_goRoleERead;
	public GameObject m_goRoleEThrow;
	public RectTransform[] m_rtRoleEInTrash;
	public GameObject m_goRoleInTrash;
	public GameObject m_goRoleCircle;

	public GameObject m_goRole;
	public RectTransform m_rtRoleFly;
	public GameObject m_goRoleScared;
	public GameObject m_goRoleLaugh;
	
	/// <summary>
	/// Either pickup may come first; each setter rechecks both flags, so room 0 and navigation
	/// entry 1 open on the second one.
	/// </summary>
	bool m_bGetTrash1;
	bool m_bGetTrash2;
	
	bool m_bHazardousWaste;
	bool m_bRecyclableWaste;
	bool m_bHouseholdFoodWaste;
	bool m_bResidualWaste;

	bool m_bTaskFinished;

	bool m_bAcceptTask;
	
	public override void OnOpen()
	{
		base.OnOpen();
		
		SoundManager.Instance.PlayEffect(SoundName.effect_mmsh);
		// Mom's bubble pops in over 0.25s with an overshoot ease, then shrinks over 0.1s at 5s
		// with a sound at the same moment.
		DOTween.Sequence().Insert(0f, m_ChatMom.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack))
			.Insert(5f, m_ChatMom.DOScale(Vector3.zero, 0.1f)).InsertCallback(5f, () =>
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_gm);
		});
	}

	public void GetL7Trash1()
	{
		m_bGetTrash1 = true;
		if (m_bGetTrash1 && m_bGetTrash2)
		{
			m_RoomEnable[0] = true;
			m_WindowGame.m_LevelNextPrevs[1].enabled = true;
		}
	}
	
	public void GetL7Trash2()
	{
		m_bGetTrash2 = true;
		if (m_bGetTrash1 && m_bGetTrash2)
		{
			m_RoomEnable[0] = true;
			m_WindowGame.m_LevelNextPrevs[1].enabled = true;
		}
	}

	public void HazardousWaste()
	{
		m_bHazardousWaste = true;
		Correct();
	}

	public void RecyclableWaste()
	{
		m_bRecyclableWaste = true;
		Correct();
	}

	public void HouseholdFoodWaste()
	{
		m_bHouseholdFoodWaste = true;
		Correct();
	}

	public void ResidualWaste()
	{
		m_bResidualWaste = true;
		Correct();
	}

	public void HelpRoleE()
	{
		m_bTaskFinished = true;
		Correct();
	}
	
	public void OnClickRoleE()
	{
		// Recorded before the bubble shows; Correct reads it to pick success or the refusal
		// failure.
		m_bAcceptTask = true;
		m_ChatRoleE[1].SetActive(true);
		DOTween.Sequence().AppendInterval(1f).AppendCallback(() =>
		{
			m_ChatRoleE[1].SetActive(false);
		});
	}

	public void Wrong()
	{
		m_ChatRoleE[0].SetActive(false);
		m_ChatRoleE[1].SetActive(false);
		m_WindowBag.DeleteItem("L7RoleE");
		SoundManager.Instance.PlayEffect(SoundName.effect_dui);		
		Failed(0, 0, 2f);
		m_goRoleEBlame.SetActive(true);
		m_goRoleE.SetActive(false);
		m_goRoleERead.SetActive(false);
		
		m_goRole.SetActive(false);
		m_goRoleScared.SetActive(true);
	}
	
	/// <summary>
	/// While the task is accepted but HelpRoleE has not run, neither branch matches and nothing
	/// happens.
	/// </summary>
	void Correct()
	{
		if (m_bAcceptTask
		    && m_bHazardousWaste
		    && m_bRecyclableWaste
		    && m_bHouseholdFoodWaste
		    && m_bResidualWaste 
		    && m_bTaskFinished)
		{
			m_WindowBag.DeleteItem("L7RoleE");
			SoundManager.Instance.PlayEffect(SoundName.effect_happy);
			Success(2, 2, 2f);
			GetAchieve(0);
			
			m_ChatRoleE[0].SetActive(false);
			m_ChatRoleE[1].SetActive(false);			
			
			m_goRoleERead.SetActive(false);
			m_goRole.SetActive(false);
			m_goRoleEPraise.SetActive(true);
			m_goRoleLaugh.SetActive(true);
		}
		else if (!m_bAcceptTask
			&& m_bHazardousWaste
			&& m_bRecyclableWaste
			&& m_bHouseholdFoodWaste
			&& m_bResidualWaste)
		{
			m_WindowBag.DeleteItem("L7RoleE");
			Failed(0, 0, 3f);
			GetAchieve(2);
			
			SoundManager.Instance.PlayEffect(SoundName.effect_heng);
			m_ChatRoleE[0].SetActive(false);
			m_ChatRoleE[1].SetActive(false);
			DOTween.Sequence().AppendInterval(1f).AppendCallback(()=>
			{
				SoundManager.Instance.PlayEffect(SoundName.effect_dida);
				m_goRoleE.SetActive(false);

				m_goRole.SetActive(false);
				m_goRoleEAttack.SetActive(true);
				m_rtRoleFly.gameObject.SetActive(true);
				
				// Role flies off to x -650 over 1s, 1s after the refusal is detected.
				m_rtRoleFly.DOAnchorPosX(-650, 1f);
			});
		}
	}
	
	/// <summary>
	/// SetL7RoleE1 to SetL7RoleE4 map to indices 0 to 3, so m_rtRoleEInTrash needs at least four
	/// entries.
	/// </summary>
	public void SetL7RoleE1()
	{
		Throw(0);
	}
	
	public void SetL7RoleE2()
	{
		Throw(1);
	}
	
	public void SetL7RoleE3()
	{
		Throw(2);
	}
	
	public void SetL7RoleE4()
	{
		Throw(3);
	}
	
	/// <summary>
	/// Timeline: the chosen role E drops to y -70 over 1s, laughs at 1s, is thrown at 2s, and the
	/// fall into the trash plays at 4s; Failed is given 6f.
	/// </summary>
	public void Throw(int index)
	{
		GetAchieve(1);
		Failed(0, 0, 6f);
		
		m_goRole.SetActive(false);
		m_goRoleScared.SetActive(true);
		
		DOTween.Sequence().Append(m_rtRoleEInTrash[index].DOAnchorPosY(-70, 1f))
			.AppendCallback(()=>
			{
                SoundManager.Instance.PlayEffect(SoundName.effect_hhh);
            }).AppendInterval(1f).AppendCallback(()=>
		{
			m_goRoleScared.SetActive(false);
			// The lambdas capture index, so the same array entry is hidden that was animated.
			m_rtRoleEInTrash[index].gameObject.SetActive(false);
			m_goRoleEThrow.SetActive(true);
			SoundManager.Instance.PlayEffect(SoundName.effect_adml);
		}).AppendInterval(2f).AppendCallback(()=>
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_fall2);
			m_goRoleCircle.SetActive(false);
			m_goRoleInTrash.SetActive(true);
		});
	}
	
	void Update()
	{
		// Checked every frame: while in room 0 with the first bubble visible, navigation entry 0
		// stays off and a 3s hide is queued each frame; the first one to finish clears the
		// condition.
		if (m_RoomIndex == 0 && m_ChatRoleE[0].activeSelf)
		{
			m_WindowGame.m_LevelNextPrevs[0].enabled = false;
			DOTween.Sequence().AppendInterval(3f).AppendCallback(()=>
			{
				m_ChatRoleE[0].SetActive(false);
			});
		}
	}
}
