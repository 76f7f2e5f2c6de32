/*
 * Runs one level's scripted reactions. Each handler plays a sound and starts a DOTween timeline of
 * chat-bubble scaling and object swaps, and the handlers that decide the level report it through
 * Failed or Success from LevelBase. SetL20DogFood only sets a flag, and SetL20Number3 later reads
 * it to pick its branch, so the dog food must be used before the third number for the success path
 * to open. On that path nothing is decided until OnClickRoleEOutdoor, which needs the looping
 * sequence that SetL20Number3 stores to already exist.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// One level whose outcome depends on whether dog food was used before the final choice: the first
/// number fails the level, and so does the third unless the dog food was used; the second only talks.
/// </summary>
public class Level020 : LevelBase
{
	public GameObject m_goPhoneForg;

	public GameObject m_goRoleStudy;
	public GameObject m_goRoleScared;
	public GameObject m_goRoleHit;
	public RectTransform m_rtRoleE;
	public GameObject m_goRoleEStudy;
	public GameObject m_goRoleEAttack;
	public RectTransform m_rtRoleEOutdoor;
	public RectTransform m_rtRoleRun;
	public GameObject m_goRolePhone;
	public GameObject m_goDog;
	public RectTransform[] m_rtChats;
	public GameObject m_goRoleEAndDog;
	public RectTransform m_BoomTrans;

	/// <summary>
	/// Assigned only inside the dog-food branch of SetL20Number3, 3.25 s after that call; it stays
	/// null until then.
	/// </summary>
	Sequence m_QMTweener;

	/// <summary>
	/// Starts false and is only ever set to true, so once the dog food is used it holds for the
	/// rest of this level instance.
	/// </summary>
	bool m_bUseDogFood;

	public void SetL20Number1()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_hmsh);
		GetAchieve(2);
		// Failure is reported at once; the bubble and run animation that follow are presentation
		// only.
		Failed(0, 0, 6f, null);
		m_rtChats[0].DOScale(Vector3.one, 0.25f);
		// Timeline: the bubble is held 3 s and shrunk over 0.25 s, then at 3.25 s the phone
		// objects are swapped and the runner slides to x = -200 over 1 s.
		DOTween.Sequence()
			.AppendInterval(3f)
			.Append(m_rtChats[0].DOScale(Vector3.zero, 0.25f))
			.AppendCallback(() =>
			{
				m_goRolePhone.SetActive(false);
				m_goPhoneForg.SetActive(true);
				m_rtRoleRun.gameObject.SetActive(true);
				m_rtRoleRun.DOAnchorPosX(-200f, 1f);
				SoundManager.Instance.PlayEffect(SoundName.effect_fly);
			});
	}

	public void SetL20Number2()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_mmsh);
		m_rtChats[1].DOScale(Vector3.one, 0.25f);
		DOTween.Sequence()
			.AppendInterval(3f)
			.Append(m_rtChats[1].DOScale(Vector3.zero, 0.25f));
	}

	public void SetL20Number3()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_hmsh);
		// Without the dog food this branch plays out the failure; with it, the else branch waits
		// for OnClickRoleEOutdoor.
		if (!m_bUseDogFood)
		{
			Failed(0, 0, 8f, null);
			m_rtChats[2].DOScale(Vector3.one, 0.25f);
			// Callbacks fire at 2.25 s (study pose), 4.25 s (panel 1), 5.75 s (panel 2) and 6.25
			// s, when role E starts its 1 s slide to x = 430; the hit pose and GetAchieve(1) land
			// at about 7.25 s.
			DOTween.Sequence()
				.AppendInterval(2f)
				.Append(m_rtChats[2].DOScale(Vector3.zero, 0.25f))
				.AppendCallback(() =>
				{
					m_goRoleStudy.SetActive(true);
					m_goRolePhone.SetActive(false);
					m_goPhoneForg.SetActive(true);
				})
				.AppendInterval(2f)
				.AppendCallback(() =>
				{
					m_WindowGame.MoveLevelPanel(1);
					m_goRoleEAndDog.SetActive(true);
					m_goDog.SetActive(false);
					SoundManager.Instance.PlayEffect(SoundName.effect_heng);
				})
				.AppendInterval(1.5f)
				.AppendCallback(() =>
				{
					m_WindowGame.MoveLevelPanel(2);
				})
				.AppendInterval(0.5f)
				.AppendCallback(() =>
				{
					SoundManager.Instance.PlayEffect(SoundName.effect_gm);
					m_goRoleStudy.SetActive(false);
					m_goRoleScared.SetActive(true);
					m_rtRoleE.gameObject.SetActive(true);
					m_rtRoleE.DOAnchorPosX(430f, 1f).OnComplete(() =>
					{
						SoundManager.Instance.PlayEffect(SoundName.effect_dida);
						m_rtRoleE.gameObject.SetActive(false);
						m_goRoleEAttack.SetActive(true);
						m_goRoleScared.SetActive(false);
						m_goRoleHit.SetActive(true);
						GetAchieve(1);
					});
				});
		}
		else
		{
			m_rtChats[2].DOScale(Vector3.one, 0.25f);
			// The hold here is 1 s, so the outdoor role starts sliding in at 3.25 s.
			DOTween.Sequence()
				.AppendInterval(1f)
				.Append(m_rtChats[2].DOScale(Vector3.zero, 0.25f))
				.AppendCallback(() =>
				{
					m_goRoleStudy.SetActive(true);
					m_goRolePhone.SetActive(false);
					m_goPhoneForg.SetActive(true);
				})
				.AppendInterval(2f)
				.AppendCallback(() =>
				{
					m_rtRoleEOutdoor.DOAnchorPosX(-550f, 0.5f);
					// Kept in a field so OnClickRoleEOutdoor can rewind it; the chained SetLoops
					// applies to the whole sequence, so it loops until then.
					m_QMTweener = DOTween.Sequence()
						.InsertCallback(1f, () =>
						{
							SoundManager.Instance.PlayEffect(SoundName.effect_qm);
						})
						.Insert(1f, m_BoomTrans.DOScale(Vector3.one, 0.1f))
						.Insert(1.1f, m_BoomTrans.DOScale(new Vector2(1.3f, 1.3f), 0.1f).SetLoops(6, LoopType.Yoyo))
						.Insert(1.7f, m_BoomTrans.DOScale(Vector2.zero, 0.1f)).SetLoops(-1);
				});
		}
	}

	public void OnClickRoleEOutdoor()
	{
		GetAchieve(0);
		Success(1, 1, 3f, null);
		// Rewind(true) returns the loop to its start and halts it, and the explicit scale to zero
		// then hides the boom graphic whatever frame the loop was on.
		m_QMTweener.Rewind(true);
		m_BoomTrans.DOScale(Vector3.zero, 0.25f);
		SoundManager.Instance.StopEffect();
		m_goRoleEStudy.SetActive(true);
		m_WindowGame.MoveLevelPanel(2);
	}

	public void SetL20DogFood()
	{
		m_bUseDogFood = true;
	}
}
