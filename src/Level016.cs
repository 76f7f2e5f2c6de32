/*
 * Runs a level played against a walking zombie group. OnOpen starts the same one-shot pulse as
 * other levels and prepares a paused jump tween. The pea setters only record flags, and
 * SetL16Kettle turns them into one active shooter before calling Fight. Fight reads which shooter
 * is active to pick the outcome, then starts the pea tween and the zombie tween. Update runs Shake
 * and Shoot every frame. Shoot keeps re-firing the pea against the zombies' position, and Shake
 * counts tilts of the device to drop an item once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level016 : LevelBase
{
	public override void OnOpen()
	{
		base.OnOpen();
		SoundManager.Instance.PlayBGM(SoundName.bgm_PvsZ);
		this.m_QMTweener = DOTween.Sequence().InsertCallback(1f, delegate()
		{
			SoundManager.Instance.PlayEffect(SoundName.effect_qm, 1f, false);
		}).Insert(1f, this.m_BoomTrans.DOScale(Vector3.one, 0.1f)).Insert(1.1f, this.m_BoomTrans.DOScale(new Vector2(1.3f, 1.3f), 0.1f).SetLoops(6, LoopType.Yoyo)).Insert(1.7f, this.m_BoomTrans.DOScale(Vector2.zero, 0.1f)).SetLoops(1, LoopType.Restart);
		// The tween rises 180 units in 0.25 s and comes back, for 0.5 s in total. Auto-kill is off
		// and the tween starts paused, so JumpClick can restart it any number of times. OnPlay and
		// OnComplete show the image only while it jumps.
		this.m_JumpTweener = this.m_RoleJump.rectTransform.DOAnchorPosY(180f, 0.25f, false).SetLoops(2, LoopType.Yoyo).OnPlay(delegate()
		{
			this.m_RoleJump.enabled = true;
		}).OnComplete(delegate()
		{
			this.m_RoleJump.enabled = false;
		}).SetAutoKill(false).Pause<Tweener>();
	}

	public void SetL16Pea1()
	{
		this.m_bSetL16Pea = true;
	}

	public void SetL16Pea2()
	{
		this.m_bSetL16Pea = true;
	}

	public void SetL16PeaFrozen()
	{
		this.m_bSetL16PeaFrozen = true;
	}

	public void SetL16TwoPeas()
	{
		this.m_bSetL16TwoPeas = true;
	}

	public void SetL16Kettle()
	{
		// When several flags are set, the order of checks decides: the single pea wins over two
		// peas, and two peas win over frozen. With no flag set no shooter appears, and Fight then
		// finds none active.
		if (this.m_bSetL16Pea)
		{
			this.m_goShooterPea.SetActive(true);
		}
		else if (this.m_bSetL16TwoPeas)
		{
			this.m_goShooterDouble.SetActive(true);
		}
		else if (this.m_bSetL16PeaFrozen)
		{
			this.m_goShooterIce.SetActive(true);
		}
		this.Fight();
	}

	public void Fight()
	{
		this.m_QMTweener.Pause<Sequence>();
		this.m_BoomTrans.DOScale(Vector3.zero, 0.25f);
		// Only one branch runs, checked in the order pea, ice, double. Pea and ice report failure
		// and let the zombies reach x 200 in 4 s before game over. Double reports success.
		if (this.m_goShooterPea.activeSelf)
		{
			base.Failed(0, 0, 8f, null);
			this.m_rtPea.gameObject.SetActive(true);
			this.m_twPea = this.m_rtPea.DOAnchorPosX(-550f, 2f, false);
			this.m_twZombiesRoot = this.m_rtZombiesRoot.DOAnchorPosX(200f, 4f, false).SetEase(Ease.Linear).OnComplete(delegate()
			{
				this.m_twPea.Pause<Tweener>();
				this.m_rtPea.gameObject.SetActive(false);
				this.m_goGameOver.SetActive(true);
				base.GetAchieve(1);
				SoundManager.Instance.PlayEffect(SoundName.effect_PvsZEat, 1f, false);
				SoundManager.Instance.PlayEffect(SoundName.effect_PvsZFailed, 1f, false);
			});
			return;
		}
		if (this.m_goShooterIce.activeSelf)
		{
			base.Failed(0, 0, 8f, null);
			this.m_rtPeaFrozen.gameObject.SetActive(true);
			this.m_twPea = this.m_rtPeaFrozen.DOAnchorPosX(-550f, 2f, false);
			this.m_twZombiesRoot = this.m_rtZombiesRoot.DOAnchorPosX(200f, 4f, false).SetEase(Ease.Linear).OnComplete(delegate()
			{
				this.m_twPea.Pause<Tweener>();
				this.m_rtPeaFrozen.gameObject.SetActive(false);
				this.m_goGameOver.SetActive(true);
				base.GetAchieve(2);
				SoundManager.Instance.PlayEffect(SoundName.effect_PvsZEat, 1f, false);
				SoundManager.Instance.PlayEffect(SoundName.effect_PvsZFailed, 1f, false);
			});
			return;
		}
		if (this.m_goShooterDouble.activeSelf)
		{
			base.Success(1, 1, 8f, null);
			this.m_rtPeaDouble.gameObject.SetActive(true);
			this.m_twPea = this.m_rtPeaDouble.DOAnchorPosX(-550f, 2f, false);
			// The zombie tween is appended to a sequence, so after its 4 s walk to x -300 the root
			// tips over by 100 degrees and then the pea stops.
			this.m_twZombiesRoot = this.m_rtZombiesRoot.DOAnchorPosX(-300f, 4f, false).SetEase(Ease.Linear);
			DOTween.Sequence().Append(this.m_twZombiesRoot).Append(this.m_rtZombiesRoot.DORotate(new Vector3(0f, 0f, 100f), 0.25f, RotateMode.Fast)).AppendCallback(delegate()
			{
				this.m_twPea.Pause<Tweener>();
				this.m_rtPeaDouble.gameObject.SetActive(false);
				base.GetAchieve(0);
				SoundManager.Instance.PlayEffect(SoundName.effect_PvsZSuccess, 1f, false);
			});
		}
	}

	public void OpenDoor()
	{
		base.Failed(0, 0, 8f, null);
		this.m_QMTweener.Pause<Sequence>();
		this.m_BoomTrans.DOScale(Vector3.zero, 0.25f);
		// Opening the door fails at once, and the zombies walk to x 100 before the game-over
		// screen appears.
		this.m_rtZombiesRoot.DOAnchorPosX(100f, 4f, false).OnComplete(delegate()
		{
			this.m_goGameOver.SetActive(true);
			base.GetAchieve(1);
			SoundManager.Instance.PlayEffect(SoundName.effect_PvsZEat, 1f, false);
			SoundManager.Instance.PlayEffect(SoundName.effect_PvsZFailed, 1f, false);
		});
	}

	private void Shake()
	{
		// DropItem clears m_ShakeAble, so the shake can trigger the drop only once. Shaking is
		// only counted in room B.
		if (!this.m_ShakeAble)
		{
			return;
		}
		if (base.m_RoomIndex != RoomWindow.ERoom.B)
		{
			return;
		}
		// The direction starts at 0, so the first counted tilt must be y above 0.5, and after that
		// the tilts must alternate. For example, y 0.6, -0.6, 0.7 and -0.7 give counts 1 through
		// 4, and the fourth calls DropItem.
		if (this.m_ShakeDirection == 1)
		{
			if (Input.acceleration.y < -0.5f)
			{
				this.m_ShakeCount++;
				this.m_ShakeDirection = -1;
			}
		}
		else if (Input.acceleration.y > 0.5f)
		{
			this.m_ShakeCount++;
			this.m_ShakeDirection = 1;
		}
		if (this.m_ShakeCount >= 4)
		{
			this.DropItem();
		}
	}

	private void Shoot()
	{
		// Shoot works only while a pea tween exists and is playing. A paused pea, for example
		// after a zombie tween has completed, stops the shooting.
		if (this.m_twPea == null || !this.m_twPea.IsPlaying())
		{
			return;
		}
		if (this.m_goShooterIce.activeSelf)
		{
			// If the zombies have reached the shooter's own x, the pea is rewound and hidden,
			// which ends the shooting.
			if (this.m_goShooterIce.GetComponent<RectTransform>().anchoredPosition.x <= this.m_rtZombiesRoot.anchoredPosition.x)
			{
				this.m_twPea.Rewind(true);
				this.m_rtPeaFrozen.gameObject.SetActive(false);
				return;
			}
			// When the pea's x is at or below the zombies' x, the pea counts as a hit and restarts
			// from its start. The first frozen hit retargets the zombie walk to (200, 0) over 8 s
			// instead of 4 s and swaps in the frozen zombie. The activeSelf check keeps that swap
			// to a single time.
			if (this.m_rtPeaFrozen.anchoredPosition.x <= this.m_rtZombiesRoot.anchoredPosition.x)
			{
				this.m_twPea.Restart(true, -1f);
				if (!this.m_goFrozenZombie.activeSelf)
				{
					this.m_twZombiesRoot.ChangeEndValue(new Vector2(200f, 0f), 8f, false);
					this.m_goZombie.SetActive(false);
					this.m_goFrozenZombie.SetActive(true);
					return;
				}
			}
		}
		else if (this.m_goShooterPea.activeSelf)
		{
			if (this.m_goShooterPea.GetComponent<RectTransform>().anchoredPosition.x <= this.m_rtZombiesRoot.anchoredPosition.x)
			{
				this.m_twPea.Rewind(true);
				this.m_rtPea.gameObject.SetActive(false);
				return;
			}
			if (this.m_rtPea.anchoredPosition.x <= this.m_rtZombiesRoot.anchoredPosition.x)
			{
				this.m_twPea.Restart(true, -1f);
				return;
			}
		}
		else if (this.m_goShooterDouble.activeSelf)
		{
			if (this.m_goShooterDouble.GetComponent<RectTransform>().anchoredPosition.x <= this.m_rtZombiesRoot.anchoredPosition.x)
			{
				this.m_twPea.Rewind(true);
				this.m_rtPeaDouble.gameObject.SetActive(false);
				return;
			}
			if (this.m_rtPeaDouble.anchoredPosition.x <= this.m_rtZombiesRoot.anchoredPosition.x)
			{
				this.m_twPea.Restart(true, -1f);
			}
		}
	}

	private void Update()
	{
		this.Shake();
		this.Shoot();
	}

	public void JumpClick()
	{
		// A tap during a jump leaves it running; a tap when idle restarts it from the ground.
		if (this.m_JumpTweener.IsPlaying())
		{
			this.m_JumpTweener.PlayForward();
		}
		else
		{
			this.m_JumpTweener.Restart(true, -1f);
		}
	}

	public void DropItem()
	{
		this.m_ShakeAble = false;
		this.m_DropItem.rectTransform.DORotate(new Vector3(0f, 0f, -360f), 1f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
		// The item spins once and falls with an InExpo ease. It becomes clickable only after
		// landing.
		this.m_DropItem.rectTransform.DOAnchorPosY(-150f, 1f, false).SetEase(Ease.InExpo).OnComplete(delegate()
		{
			this.m_DropItem.raycastTarget = true;
		});
		this.m_StepNow = 1;
	}

	public override void OnClose()
	{
		// The main background music is restored, replacing the track that OnOpen set.
		base.OnClose();
		SoundManager.Instance.PlayBGM(SoundName.bgm_main);
	}

	public Image m_RoleJump;

	public Image m_DropItem;

	public RectTransform m_BoomTrans;

	public GameObject m_goShooterPea;

	public GameObject m_goShooterIce;

	public GameObject m_goShooterDouble;

	public GameObject m_goGameOver;

	public RectTransform m_rtZombiesRoot;

	public GameObject m_goZombie;

	public GameObject m_goFrozenZombie;

	public RectTransform m_rtPea;

	public RectTransform m_rtPeaDouble;

	public RectTransform m_rtPeaFrozen;

	private Tweener m_twPea;

	private Tweener m_twZombiesRoot;

	private bool m_bLeaveChair;

	private bool m_bSetL16Pea;

	private bool m_bSetL16PeaFrozen;

	private bool m_bSetL16TwoPeas;

	private Sequence m_QMTweener;

	private int m_ShakeDirection;

	private int m_ShakeCount;

	private bool m_ShakeAble = true;

	private Tweener m_JumpTweener;
}
