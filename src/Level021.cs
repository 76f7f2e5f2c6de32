/*
 * Plays a snake encounter: OnOpen blocks input while the ground cracks and the snake appears, then
 * opens input again. SetL21Flute only records that the flute was used. SetL21DrinkXH reads that
 * flag to either scare the snake away and report Success, or fall through to the same failing
 * SnakeTakeRole path that clicking the snake uses. SetL21Homework is a separate failing path. Each
 * outcome calls GetAchieve with its own index: 0 for success, 1 for homework, 2 for the snake
 * taking the role.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level021 : LevelBase
{
	public GameObject m_goRoleStudy;
	public GameObject m_goRoleScared;
	public GameObject m_goRoleUseFlute;
	public GameObject[] m_goGround;
	public RectTransform m_rtChat;
	public RectTransform m_rtSnake;
	public RectTransform m_rtDrinkBroken;
	public GameObject m_goSnakeHoldWork;
	public GameObject m_goSnakeLeave;
	public GameObject m_goSnakeTakeRole;
	public GameObject m_goSnakeTakeWork;
	public GameObject m_goSnakeScared;
	public GameObject m_goSnakeFlick;
	public Image m_imgWork;

	/// <summary>
	/// Stays false unless SetL21Flute runs before SetL21DrinkXH; nothing here resets it.
	/// </summary>
	bool m_bSetL21Flute;

	public override void OnOpen()
	{
		base.OnOpen();
		// Clicks are blocked for the first 2 s; the third callback clears the block once the snake
		// is shown and the work image can take clicks.
		UIRoot.Instance.m_LoadingBG.raycastTarget = true;
		m_rtChat.localScale = Vector3.zero;
		DOTween.Sequence()
			.AppendInterval(1f)
			.AppendCallback(() =>
			{
				m_goGround[0].SetActive(true);
			})
			.AppendInterval(0.5f)
			.AppendCallback(() =>
			{
				m_goGround[0].SetActive(false);
				m_goGround[1].SetActive(true);
			})
			.AppendInterval(0.5f)
			.AppendCallback(() =>
			{
				SoundManager.Instance.PlayEffect(SoundName.effect_found);
				m_rtSnake.DOScale(Vector3.one, 0.5f).OnComplete(() =>
				{
					m_rtChat.DOScale(Vector3.one, 0.25f);
				});
				m_goRoleStudy.SetActive(false);
				m_goRoleScared.SetActive(true);
				m_imgWork.raycastTarget = true;
				UIRoot.Instance.m_LoadingBG.raycastTarget = false;
			})
			.AppendInterval(4f)
			.Append(m_rtChat.DOScale(Vector3.zero, 0.25f));
	}

	public void SetL21Flute()
	{
		m_rtChat.DOScale(Vector3.zero, 0.25f);
		SoundManager.Instance.PlayEffect(SoundName.effect_fucker);
		m_bSetL21Flute = true;
	}

	public void OnClickSnake()
	{
		SnakeTakeRole();
	}

	/// <summary>
	/// Shared failing path: it hides the snake and shows the flick frame, then after 1 s swaps to
	/// the take-role frame and hides it again at 2 s.
	/// </summary>
	void SnakeTakeRole()
	{
		m_rtChat.DOScale(Vector3.zero, 0.25f);
		Failed(0, 0, 3f, null);
		GetAchieve(2);
		m_rtSnake.gameObject.SetActive(false);
		m_goSnakeFlick.SetActive(true);
		DOTween.Sequence()
			.AppendInterval(1f)
			.AppendCallback(() =>
			{
				SoundManager.Instance.PlayEffect(SoundName.effect_dui);
				m_goRoleScared.SetActive(false);
				m_goSnakeFlick.SetActive(false);
				m_goSnakeTakeRole.SetActive(true);
			})
			.AppendInterval(1f)
			.AppendCallback(() =>
			{
				m_goSnakeTakeRole.SetActive(false);
			});
	}

	public void SetL21DrinkXH()
	{
		m_rtChat.DOScale(Vector3.zero, 0.25f);
		// The flag chooses the outcome: with the flute the snake is scared off in three steps of 1
		// s, 0.5 s and 0.5 s; without it the broken drink is placed at (80, -150) and the level
		// fails.
		if (m_bSetL21Flute)
		{
			Success(1, 1, 4f, null);
			GetAchieve(0);
			m_goSnakeScared.SetActive(true);
			SoundManager.Instance.StopEffect();
			SoundManager.Instance.PlayEffect(SoundName.effect_drinkBroken);
			DOTween.Sequence()
				.AppendInterval(1f)
				.AppendCallback(() =>
				{
					m_goSnakeScared.SetActive(false);
					m_goSnakeLeave.SetActive(true);
				})
				.AppendInterval(0.5f)
				.AppendCallback(() =>
				{
					m_goSnakeLeave.SetActive(false);
				})
				.AppendInterval(0.5f)
				.AppendCallback(() =>
				{
					m_goRoleStudy.SetActive(true);
					m_goRoleUseFlute.SetActive(false);
				});
		}
		else
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_drinkBroken);
			m_rtDrinkBroken.anchoredPosition = new Vector2(80f, -150f);
			SnakeTakeRole();
		}
	}

	public void SetL21Homework()
	{
		m_rtChat.DOScale(Vector3.zero, 0.25f);
		GetAchieve(1);
		Failed(0, 0, 3f, null);
		m_rtSnake.gameObject.SetActive(false);
		m_goSnakeHoldWork.SetActive(true);
		DOTween.Sequence()
			.AppendInterval(1f)
			.AppendCallback(() =>
			{
				SoundManager.Instance.PlayEffect(SoundName.effect_dui);
				m_goSnakeHoldWork.SetActive(false);
				m_goSnakeTakeWork.SetActive(true);
			})
			.AppendInterval(1f)
			.AppendCallback(() =>
			{
				m_goSnakeTakeWork.SetActive(false);
			});
	}
}
