/*
 * Drives a three-step idea puzzle. The TV click, cup-milk and walnut-kernel handlers all call
 * Progress, which lights the next bulb on each call and reports Success on the third. SetL22Walnut
 * and SetL22SixHedan fail the level instead; the latter stops the background music, which OnClose
 * restores.
 */
using UnityEngine;
using DG.Tweening;

public class Level022 : LevelBase
{
	public GameObject m_goRoleStudy;
	public GameObject m_goRoleThink;
	public GameObject m_goTvOpen;
	public GameObject m_goCloud;
	public GameObject[] m_goBulbs;

	/// <summary>
	/// Counts Progress calls. Any three calls succeed, including repeats of one trigger, and calls
	/// after the third match no case and only increment it.
	/// </summary>
	int m_Count;

	public void SetL22Walnut()
	{
		SoundManager.Instance.PlayEffect(SoundName.effect_gm);
		GetAchieve(1);
		Failed(0, 0, 2f, null);
	}

	public void SetL22SixHedan()
	{
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.PlayEffect(SoundName.effect_hedan);
		GetAchieve(2);
		Failed(0, 0, 11f, null);
		DOTween.Sequence().AppendInterval(8.6f).AppendCallback(() =>
		{
			m_goCloud.SetActive(true);
		});
		}

	public void OpenTV()
	{
		m_goTvOpen.SetActive(true);
	}

	public void OnClickTv()
	{
		Progress();
	}

	public void SetL3CupMilk()
	{
		Progress();
	}

	public void SetL22WalnutKernel()
	{
		Progress();
	}

	public void Progress()
	{
		switch (m_Count)
		{
			case 0:
				m_goBulbs[0].SetActive(false);
				m_goBulbs[1].SetActive(true);
				break;
			case 1:
				m_goBulbs[1].SetActive(false);
				m_goBulbs[2].SetActive(true);
				break;
			case 2:
				GetAchieve(0);
				Success(1, 1, 4f, null);
				SoundManager.Instance.PlayEffect(SoundName.effect_idea);
				m_goBulbs[2].SetActive(false);
				m_goBulbs[3].SetActive(true);
				DOTween.Sequence().AppendInterval(2f).AppendCallback(() =>
				{
					m_goRoleStudy.SetActive(true);
					m_goRoleThink.SetActive(false);
				});
				break;
		}
		m_Count++;
	}

	public override void OnClose()
	{
		base.OnClose();
		SoundManager.Instance.PlayBGM(SoundName.bgm_main);
	}
}
