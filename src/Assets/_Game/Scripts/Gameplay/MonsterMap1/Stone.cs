/*
 * A falling obstacle, either a stone or a chicken when the chicken flag is set, that moves down
 * each frame while the game is playing. It takes damage from bullets, lasers, drone beams and
 * TakeDame, and each death path adds score, drops a booster or bonus, plays an effect and removes
 * the object. OnEnable and SetInfo reset state and roll per-mode chances for special variants:
 * iron stones ignore normal bullets and move faster, and explosive stones have triple hp and a
 * near-certain drop and death shot. maxFireSpecial and randomFireSpecial are shared by FireSpecial
 * and SpawnFxExplose. Destroy turns off per-type colliders and effects before returning a stone to
 * the pool, and it destroys chickens outright.
 */
using System.Collections;
using ABIPlugins;
using DG.Tweening;
using UnityEngine;

public class Stone : MonoBehaviour
{
	/// <summary>
	/// Remaining health; each damage path starts death handling once it reaches 0 or below.
	/// </summary>
	public float hp;

	public float speed;

	public GameObject bonus;

	/// <summary>
	/// Whether a normal bonus may drop on death; Init can only clear it, while SetInfo and the
	/// explosive roll set it back to true.
	/// </summary>
	public bool dropBonus;

	/// <summary>
	/// Drop chance in percent used by Init's roll; 100 or more always keeps the drop.
	/// </summary>
	public int percentBonus;

	/// <summary>
	/// Chicken variant: doubled speed in Awake, a trigger collider, hit jump animation, no
	/// fire-special roll, and Object.Destroy instead of pool despawn.
	/// </summary>
	public bool chicken;

	public int pointForDie;

	/// <summary>
	/// True while the hit jump tween runs, so a chicken starts only one jump at a time; EndTake
	/// clears it.
	/// </summary>
	private bool checkTake;

	public GameObject effect;

	public Sprite[] sprites;

	public Collider2D[] bCol2D;

	public GameObject[] effectSub;

	private PlayerController mPlayerController;

	private Transform mTransform;

	public UbhShotCtrl fireSpecial;

	public UbhShotCtrl fireStoneExplose;

	/// <summary>
	/// Percent chance, compared against a 0 to 101 roll, that FireSpecial fires a shot pattern when
	/// the stone is removed; in the normal Destroy path a value of 0 skips FireSpecial entirely.
	/// </summary>
	private float maxFireSpecial;

	private float randomSpawnQuest;

	private int randomMini;

	private int bonusMini;

	private int waveIndex;

	/// <summary>
	/// Last FireSpecial roll, or -1 after Init; SpawnFxExplose reads it to choose the explosion
	/// effect.
	/// </summary>
	private float randomFireSpecial = -1f;

	/// <summary>
	/// Multipliers per wave indexed by activeTourCP minus one, so activeTourCP must be 1 to 6 for
	/// PVP and 1 to 5 for the tournament table.
	/// </summary>
	private float[] percentSpecialPVP = new float[6] { 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f };
	private float[] percentSpecialTour = new float[5] { 0.2f, 0.25f, 0.3f, 0.35f, 0.4f };
	/// <summary>
	/// Percent threshold for SpawnQuest; with dropRateQuest 2 it is 1 + 0.3 = 1.3.
	/// </summary>
	private float dropQuestRate;

	private Collider2D mCollider2D;

	public SpriteRenderer mSpriteRenderer;

	/// <summary>
	/// Set after a drone beam tick and cleared one second later by WaitReStayDmg, which limits that
	/// damage to one tick per second.
	/// </summary>
	private bool checkStayDmg;

	[Header("IronExploseStone")]
	public GameObject fxIronStone;

	public Sprite sprIronStone;

	public Sprite sprIronExplose;

	/// <summary>
	/// Percent chance that SetIronExploseStone makes this an iron stone; it is not reset between
	/// uses.
	/// </summary>
	private float maxIronStone;

	private float randomIronStone = -1f;

	private bool isIron;

	/// <summary>
	/// Percent chance of the explosive variant, rolled only when the iron roll fails.
	/// </summary>
	private float maxExploseStone;

	private float randomExploseStone = -1f;

	private bool isExplose;

	private float distanceToPlayer;

	private void Awake()
	{
		mCollider2D = GetComponent<Collider2D>();
		mPlayerController = PlayerController.Instance;
		mTransform = transform;
		// Each dropRateQuest point adds 0.15 percent to the quest drop chance.
		dropQuestRate = 1f + 0.15f * (float)ItemManager.dropRateQuest;
		if (chicken)
		{
			// Applied once per instance; SetInfo overwrites speed with its argument.
			speed *= 2f;
		}
	}

	private void OnEnable()
	{
		// Runs on every activation, so a reused stone gets a new drop roll and a reset
		// fire-special state.
		Init();
		if (!chicken)
		{
			CheckStoneSpecial();
		}
	}

	private void OnDisable()
	{
		// Only the flags are cleared here; fxIronStone, colliders and effects are switched off in
		// Destroy.
		isIron = false;
		isExplose = false;
	}

	private void Init()
	{
		if (dropBonus)
		{
			// Roll is 0 to 99 and only values above percentBonus clear the drop; with percentBonus
			// 30, rolls 0 to 30 keep it, about 31 percent.
			int roll = Random.Range(0, 100);
			if (roll > percentBonus)
			{
				dropBonus = false;
			}
		}
		maxFireSpecial = 0f;
		randomFireSpecial = -1f;
		if (chicken)
		{
			// A random 0.3 to 2 second delay, so chickens spawned together do not animate in step.
			Invoke("StartAnim", Random.Range(0.3f, 2f));
			mCollider2D.isTrigger = true;
		}
	}

	public void UpHp(int hpUp)
	{
		hp += hpUp;
	}

	/// <summary>
	/// Configures a spawned stone; type must be 1 to 3 because it indexes bCol2D, effectSub and
	/// pairs of sprites. Hp becomes hp × (1 + 0.2 × difficulty × wave); for example, 10 hp at
	/// difficulty 2 and wave 3 gives 10 + 0.2·2·3·10 = 22.
	/// </summary>
	public void SetInfo(int type, float hp, float speed, bool isDrop, int percentDrop, int point)
	{
		this.hp = hp + 0.2f * (float)GameManager.difficultLevelCampaign * (float)SingletonGame<LevelManager>.Instance.GetWave() * hp;
		this.speed = speed;
		// Forced to true so the Init call below rolls it again against percentDrop.
		dropBonus = true;
		percentBonus = percentDrop;
		pointForDie = point;
		Init();
		if (!chicken)
		{
			CheckStoneSpecial();
			// Only type 3 stones can become iron or explosive.
			if (type == 3)
			{
				SetIronExploseStone();
			}
		}
		// Iron and explosive stones keep the sprite SetIronExploseStone chose; other stones pick
		// sprite 2·type−2 or 2·type−1, so type 2 uses index 2 or 3.
		if (!ItemManager.isSpecialMode && !isIron && !isExplose)
		{
			bCol2D[type - 1].enabled = true;
			effectSub[type - 1].SetActive(true);
			int spriteIndex = Random.Range(type * 2 - 2, 2 * type);
			mSpriteRenderer.sprite = sprites[spriteIndex];
		}
		// Reopens the drone beam damage gate for the reused stone.
		checkStayDmg = false;
	}

	/// <summary>
	/// Sets the death shot chance: 30 in special mode, 5 or 10 for campaign difficulty 1 or 2
	/// (other difficulties keep Init's 0), and a value that grows with the wave in PVP, tournament
	/// and endless. For example, a tournament with activeTourCP 3 at wave 40 gives 0.3 × 40 = 12.
	/// </summary>
	private void CheckStoneSpecial()
	{
		if (ItemManager.isSpecialMode)
		{
			maxFireSpecial = 30f;
			return;
		}
		switch (ItemManager.PlayMode)
		{
		case GamePlayMode.Campaign:
			if (GameManager.difficultLevelCampaign == 1)
			{
				maxFireSpecial = 5f;
			}
			else if (GameManager.difficultLevelCampaign == 2)
			{
				maxFireSpecial = 10f;
			}
			break;
		case GamePlayMode.PVP:
			waveIndex = SingletonGame<LevelManager>.Instance.GetWave();
			// PVP has no cap here; with the 1.0 multiplier the chance passes 101 after wave 101,
			// so every roll fires.
			maxFireSpecial = percentSpecialPVP[(int)ItemManager.activeTourCP - 1] * (float)waveIndex;
			break;
		case GamePlayMode.Tournament:
			waveIndex = SingletonGame<LevelManager>.Instance.GetWave();
			maxFireSpecial = percentSpecialTour[(int)ItemManager.activeTourCP - 1] * (float)waveIndex;
			if (maxFireSpecial > 20f)
			{
				maxFireSpecial = 20f;
			}
			break;
		case GamePlayMode.Endless:
			waveIndex = SingletonGame<LevelManager>.Instance.GetWave();
			// Endless reaches the cap of 20 at wave 200.
			maxFireSpecial = 0.1f * SingletonGame<LevelManager>.Instance.GetWave();
			if (maxFireSpecial > 20f)
			{
				maxFireSpecial = 20f;
			}
			break;
		}
	}

	/// <summary>
	/// Rolls the iron variant first and the explosive variant only if that fails, so a stone is
	/// never both. Modes without a case here leave both chances unchanged.
	/// </summary>
	private void SetIronExploseStone()
	{
		if (ItemManager.isSpecialMode)
		{
			return;
		}
		switch (ItemManager.PlayMode)
		{
		case GamePlayMode.Campaign:
			// Campaign iron chance starts at level 40 with 5 + 2 = 7 percent and reaches the cap
			// of 15 at level 200.
			if (GameManager.levelScene >= 40)
			{
				maxIronStone = 5f + 0.05f * (float)GameManager.levelScene;
				if (maxIronStone >= 15f)
				{
					maxIronStone = 15f;
				}
			}
			if (GameManager.levelScene >= 80)
			{
				// Explosive chance starts at level 80 with 5 + 4 = 9 percent and is capped at 20
				// from level 300.
				maxExploseStone = 5f + 0.05f * (float)GameManager.levelScene;
				if (maxExploseStone >= 20f)
				{
					maxExploseStone = 20f;
				}
			}
			break;
		case GamePlayMode.Endless:
			waveIndex = SingletonGame<LevelManager>.Instance.GetWave();
			maxIronStone = 0.1f * SingletonGame<LevelManager>.Instance.GetWave();
			if (maxIronStone > 10f)
			{
				maxIronStone = 10f;
			}
			if (waveIndex >= 80)
			{
				// Endless explosive chance is 0.05 per wave from wave 80, so it is 4 percent at
				// wave 80 and reaches the cap of 10 at wave 200.
				maxExploseStone = 0.1f * (SingletonGame<LevelManager>.Instance.GetWave() / 2f);
				if (maxExploseStone > 10f)
				{
					maxExploseStone = 10f;
				}
			}
			break;
		case GamePlayMode.PVP:
			waveIndex = SingletonGame<LevelManager>.Instance.GetWave();
			maxIronStone = percentSpecialPVP[(int)ItemManager.activeTourCP - 1] * (float)waveIndex;
			if (maxIronStone > 15f)
			{
				maxIronStone = 15f;
			}
			// PVP uses the same capped value for both variants, but the iron roll comes first.
			maxExploseStone = maxIronStone;
			if (maxExploseStone > 15f)
			{
				maxExploseStone = 15f;
			}
			break;
		}
		randomIronStone = Random.Range(0f, 100f);
		if (randomIronStone < maxIronStone)
		{
			isIron = true;
			fxIronStone.SetActive(true);
			mSpriteRenderer.sprite = sprIronStone;
			// Iron stones move 1.5 to 2 times faster; speed 2 becomes 3 to 4.
			speed = Random.Range((float)speed * 1.5f, (float)speed * 2f);
		}
		if (!isIron)
		{
			randomExploseStone = Random.Range(0f, 100f);
			if (randomExploseStone < maxExploseStone)
			{
				// Explosive stones always drop, and their death shot fails only on rolls above 100
				// out of 0 to 101.
				percentBonus = 100;
				maxFireSpecial = 100f;
				dropBonus = true;
				isExplose = true;
				bCol2D[2].enabled = true;
				effectSub[2].SetActive(true);
				mSpriteRenderer.sprite = sprIronExplose;
				// Tripled after SetInfo's difficulty scaling.
				hp = 3f * hp;
			}
		}
	}

	private void Update()
	{
		if (GameManager.state != GameManager.State.Playing)
		{
			return;
		}
		if (!chicken)
		{
			// Stones other than chickens get 2 extra units per second for each difficulty level;
			// speed 3 at difficulty 2 moves 7 units per second.
			mTransform.Translate(Vector3.down * Time.deltaTime * ((float)speed + (float)GameManager.difficultLevelCampaign * 2f));
		}
		else
		{
			mTransform.Translate(Vector3.down * Time.deltaTime * (float)speed);
		}
		// Leaving the bottom removes the stone through Destroy with no score or drop.
		if (mTransform.localPosition.y <= -8f)
		{
			Destroy();
		}
	}

	/// <summary>
	/// Laser damage path: it ignores inactive or already dead stones. On death it adds score,
	/// handles a pending booster or a normal drop, plays the effect and removes the stone. It
	/// spawns no quest or miniship and does not count chicken kills.
	/// </summary>
	public void TakeDamageByLaser(float dmg)
	{
		if (!base.gameObject.activeSelf || hp <= 0f)
		{
			return;
		}
		hp -= dmg;
		if (!checkTake && chicken)
		{
			TakeDmg();
		}
		if (!(hp <= 0f))
		{
			return;
		}
		if (GameManager.Instance.endless || GameManager.Instance.isEvent || GameManager.Instance.isTournament)
		{
			if (UIGameplay.instance.scoreController != null)
			{
				UIGameplay.instance.scoreController.AddPoint(pointForDie);
			}
		}
		// A pending powerUp booster drops bonus 10 on the first kill whose time gate passes and is
		// then used up; in modes that exclude it, the flag is just cleared. superPower works the
		// same way with bonus 11.
		if (ItemManager.powerUp)
		{
			if (!GameManager.Instance.multiPlayer && !GameManager.Instance.fourPvP && !GameManager.Instance.isEvent && !GameManager.Instance.bossCampaign)
			{
				if (BonusController.IsDropBonusTimePass(10))
				{
					Drop(10);
					ItemManager.powerUp = false;
					AchivermentManager.coutBoosterUse++;
					Singleton<AchivermentManager>.Instance.UpdateData();
					DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 28);
				}
			}
			else
			{
				ItemManager.powerUp = false;
			}
		}
		else if (ItemManager.superPower)
		{
			if (!GameManager.Instance.multiPlayer && !GameManager.Instance.fourPvP)
			{
				if (BonusController.IsDropBonusTimePass(11))
				{
					Drop(11);
					ItemManager.superPower = false;
					AchivermentManager.coutBoosterUse++;
					Singleton<AchivermentManager>.Instance.UpdateData();
					DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 28);
				}
			}
			else
			{
				ItemManager.superPower = false;
			}
		}
		else if (dropBonus)
		{
			int randomType = BonusController.GetRandomType(mPlayerController.typeBull, mPlayerController.levelBull);
			// -1 means no bonus type; ship bonuses are skipped in PVP random-ship games.
			if (randomType != -1 && (!ItemManager.IsPVPRandomShip() || !BonusController.IsShip(randomType)) && BonusController.IsDropBonusTimePass(randomType))
			{
				BonusController bonusController = PoolUtils.Spawn<BonusController>("Bonus", mTransform.position, Quaternion.identity);
				bonusController.SetType(randomType);
			}
		}
		SpawnFxExplose();
		if (chicken)
		{
			Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_ENEMY_DIE);
		}
		else
		{
			Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_STONE_EXPLOSE);
		}
		Destroy();
	}

	/// <summary>
	/// Only after level 4, outside multiplayer, world boss, four-player PVP and scene 0. The roll
	/// is 0 to 101 against dropQuestRate, about 1 percent at the base rate.
	/// </summary>
	private void SpawnQuest()
	{
		if (DecodeData.Get(GAMESTATE.LEVEL, 0) < 4 || !ItemManager.isQuestAvaiable || GameManager.Instance.multiPlayer || GameManager.Instance.bossWorld || GameManager.Instance.fourPvP || GameManager.levelScene == 0)
		{
			return;
		}
		randomSpawnQuest = Random.Range(0f, 101f);
		if (randomSpawnQuest < dropQuestRate)
		{
			PoolUtils.Spawn("BonusQuest", mTransform.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// Roll is 0 to 100 and only 0 passes, about 1 in 101. Miniships 6 and 7 are not dropped while
	/// already active. isDropMini then blocks more miniship drops while it stays true.
	/// </summary>
	private void SpawnMiniship()
	{
		if (ItemManager.isSpecialDrone || ItemManager.countAvaiableMini == 0 || (GameManager.levelScene == 0 && GameManager.Instance.isCampaign) || GameManager.Instance.isDropMini)
		{
			return;
		}
		randomMini = Random.Range(0, 101);
		if (randomMini < 1)
		{
			bonusMini = Random.Range(0, ItemManager.countAvaiableMini);
			if (bonusMini == 6 && Player.Instance.miniShip[6].activeInHierarchy)
			{
				return;
			}
			if (bonusMini == 7 && Player.Instance.miniShip[7].activeInHierarchy)
			{
				return;
			}
			BonusMiniController bonusMiniController = PoolUtils.Spawn<BonusMiniController>("BonusMini", mTransform.position, Quaternion.identity);
			bonusMiniController.SetType(bonusMini);
			GameManager.Instance.isDropMini = true;
			GameManager.Instance.ReCheckDropMini();
		}
	}

	private void OnTriggerStay2D(Collider2D c)
	{
		// Only the drone beam tag deals damage here, and only to live stones while playing.
		if (!(c.CompareTag("bullDrone8")) || GameManager.state != GameManager.State.Playing || !(hp > 0f))
		{
			return;
		}
		if (!checkTake && chicken)
		{
			BulletController.SpawnImpact("EffHitBull7", mTransform.position, Quaternion.identity, ImpactType.BulletImpact);
			TakeDmg();
		}
		if (!checkStayDmg)
		{
			// The coroutine reopens the gate after one second, so continuous contact deals damage
			// once per second.
			StartCoroutine(WaitReStayDmg());
			hp -= c.gameObject.GetComponent<BulletDrone8>().damage;
			if (hp <= 0f)
			{
				// Clamped to 0 so the hp > 0 check above rejects later ticks before Destroy
				// finishes.
				hp = 0f;
				CheckDie();
			}
			checkStayDmg = true;
		}
	}

	private IEnumerator WaitReStayDmg()
	{
		yield return new WaitForSeconds(1f);
		checkStayDmg = false;
	}

	private void OnTriggerEnter2D(Collider2D c)
	{
		// destroyall removes the stone with no score or drop.
		if (c.CompareTag("destroyall"))
		{
			Destroy();
		}
		// A protect10 ball is used up on contact: the ship's ball count drops and the stone dies
		// with an effect but no score or drop.
		if (c.CompareTag("protect10"))
		{
			c.gameObject.SetActive(false);
			Player.Instance.ship10Controller.countBall--;
			Player.Instance.ship10Controller.CheckBallState();
			SpawnFxExplose();
			if (chicken)
			{
				AchivermentManager.coutChickenKill++;
				Singleton<AchivermentManager>.Instance.UpdateData();
				Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_ENEMY_DIE);
			}
			else
			{
				Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_STONE_EXPLOSE);
			}
			Destroy();
		}
		if (!(c.gameObject.tag == "bull"))
		{
			return;
		}
		// Iron stones take no bullet damage, and the bullet is not consumed either.
		if (hp > 0f && !isIron)
		{
			BulletController bullet = c.gameObject.GetComponent<BulletController>();
			hp -= bullet.dmg;
			if (!checkTake && chicken)
			{
				TakeDmg();
			}
			if (hp <= 0f)
			{
				// Quest and miniship drops happen only on bullet kills.
				SpawnQuest();
				SpawnMiniship();
				if (GameManager.Instance.endless || GameManager.Instance.isEvent || GameManager.Instance.isTournament)
				{
					if (UIGameplay.instance.scoreController != null)
					{
						UIGameplay.instance.scoreController.AddPoint(pointForDie);
					}
				}
				if (ItemManager.powerUp)
				{
					if (!GameManager.Instance.multiPlayer && !GameManager.Instance.fourPvP && !GameManager.Instance.isEvent && !GameManager.Instance.bossCampaign)
					{
						if (BonusController.IsDropBonusTimePass(10))
						{
							Drop(10);
							ItemManager.powerUp = false;
							AchivermentManager.coutBoosterUse++;
							Singleton<AchivermentManager>.Instance.UpdateData();
							DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 28);
						}
					}
					else
					{
						ItemManager.powerUp = false;
					}
				}
				else if (ItemManager.superPower)
				{
					if (!GameManager.Instance.multiPlayer && !GameManager.Instance.fourPvP)
					{
						if (BonusController.IsDropBonusTimePass(11))
						{
							Drop(11);
							ItemManager.superPower = false;
							AchivermentManager.coutBoosterUse++;
							Singleton<AchivermentManager>.Instance.UpdateData();
							DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 28);
						}
					}
					else
					{
						ItemManager.superPower = false;
					}
				}
				else if (dropBonus)
				{
					int randomType = BonusController.GetRandomType(mPlayerController.typeBull, mPlayerController.levelBull);
					if (randomType != -1 && (!ItemManager.IsPVPRandomShip() || !BonusController.IsShip(randomType)))
					{
						// A normal drop here is a super power for rolls 75 to 99, 25 percent, and
						// otherwise bonus 10; the random type only gates the drop.
						bool isSuperPower = Random.Range(0, 100) >= 75;
						if (BonusController.IsDropBonusTimePass(isSuperPower ? 11 : 10))
						{
							BonusController bonusController = PoolUtils.Spawn<BonusController>("Bonus", mTransform.position, Quaternion.identity);
							if (isSuperPower)
							{
								bonusController.SuperPower();
							}
							else
							{
								bonusController.SetType(10);
							}
						}
					}
				}
				SpawnFxExplose();
				if (chicken)
				{
					AchivermentManager.coutChickenKill++;
					Singleton<AchivermentManager>.Instance.UpdateData();
					Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_ENEMY_DIE);
				}
				else
				{
					Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_STONE_EXPLOSE);
				}
				Destroy();
			}
			// Runs whether or not the stone died. Invisible bullets lose 30 damage, bullet type 31
			// and skill 10 bullets pass through, and all others are destroyed.
			if (bullet.InvisibleBullet)
			{
				bullet.DecreaseDamageAfterHitEnemy(30f);
			}
			else if (bullet.GetTypeBullet() != 31 && !bullet.isSkill10)
			{
				bullet.Destroy();
			}
		}
	}

	/// <summary>
	/// Chickens are destroyed outright. In special mode the stone rolls a death shot and returns to
	/// the pool. Otherwise it turns off every per-type collider, effect and the iron look, so a
	/// reused stone shows none of them until SetInfo enables one.
	/// </summary>
	public virtual void Destroy()
	{
		if (chicken)
		{
			Object.Destroy(base.gameObject);
			return;
		}
		if (ItemManager.isSpecialMode)
		{
			FireSpecial();
			PoolUtils.Despawn(base.transform);
			return;
		}
		bCol2D[0].enabled = false;
		bCol2D[1].enabled = false;
		bCol2D[2].enabled = false;
		if (isIron)
		{
			fxIronStone.SetActive(false);
			isIron = false;
		}
		effectSub[0].SetActive(false);
		effectSub[1].SetActive(false);
		effectSub[2].SetActive(false);
		// Only stones with a nonzero chance roll for a death shot.
		if (maxFireSpecial != 0f)
		{
			FireSpecial();
		}
		isExplose = false;
		PoolUtils.Despawn(base.transform);
	}

	/// <summary>
	/// There is no shot for chickens or below local y −4. The 0 to 101 roll fires when it is at or
	/// under maxFireSpecial; for example, max 12 and roll 8.5 fires. Explosive stones fire only
	/// when more than 3 units from the player.
	/// </summary>
	private void FireSpecial()
	{
		if (chicken || base.transform.localPosition.y < -4f)
		{
			return;
		}
		randomFireSpecial = Random.Range(0f, 101f);
		if (randomFireSpecial <= maxFireSpecial && randomFireSpecial != -1f)
		{
			if (!isExplose)
			{
				fireSpecial.StartShotRoutine();
			}
			else
			{
				distanceToPlayer = Vector3.Distance(mTransform.position, mPlayerController.transform.position);
				if (distanceToPlayer > 3f)
				{
					fireStoneExplose.StartShotRoutine();
				}
			}
			PoolUtils.Despawn(mTransform, true);
		}
		else
		{
			PoolUtils.Despawn(mTransform, true);
		}
	}

	private void Drop(int index)
	{
		BonusController bonusController = PoolUtils.Spawn<BonusController>("Bonus", base.transform.position, Quaternion.identity);
		bonusController.SetType(index);
	}

	/// <summary>
	/// Damage entry that returns the remaining hp, clamped at 0; reaching 0 runs the full death
	/// handling in CheckDie.
	/// </summary>
	public float TakeDame(int _dame)
	{
		hp -= _dame;
		if (hp <= 0f)
		{
			hp = 0f;
			CheckDie();
		}
		return hp;
	}

	/// <summary>
	/// Shared death handling for TakeDame and drone beams. It adds score only in endless, event or
	/// tournament games, handles boosters, makes the normal drop, plays the effect and sound, and
	/// then calls Destroy.
	/// </summary>
	private void CheckDie()
	{
		if (GameManager.Instance.endless || GameManager.Instance.isEvent || GameManager.Instance.isTournament)
		{
			if (UIGameplay.instance.scoreController != null)
			{
				UIGameplay.instance.scoreController.AddPoint(pointForDie);
			}
		}
		if (ItemManager.powerUp)
		{
			if (!GameManager.Instance.multiPlayer && !GameManager.Instance.fourPvP && !GameManager.Instance.isEvent && !GameManager.Instance.bossCampaign)
			{
				if (BonusController.IsDropBonusTimePass(10))
				{
					Drop(10);
					ItemManager.powerUp = false;
					AchivermentManager.coutBoosterUse++;
					Singleton<AchivermentManager>.Instance.UpdateData();
					DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 28);
				}
			}
			else
			{
				ItemManager.powerUp = false;
			}
		}
		else if (ItemManager.superPower)
		{
			if (!GameManager.Instance.multiPlayer && !GameManager.Instance.fourPvP)
			{
				if (BonusController.IsDropBonusTimePass(11))
				{
					Drop(11);
					ItemManager.superPower = false;
					AchivermentManager.coutBoosterUse++;
					Singleton<AchivermentManager>.Instance.UpdateData();
					DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 28);
				}
			}
			else
			{
				ItemManager.superPower = false;
			}
		}
		else if (dropBonus && !ItemManager.IsPVPRandomShip())
		{
			bool isSuperPower = Random.Range(0, 100) >= 75;
			if (BonusController.IsDropBonusTimePass(isSuperPower ? 11 : 10))
			{
				BonusController bonusController = PoolUtils.Spawn<BonusController>("Bonus", mTransform.position, Quaternion.identity);
				if (isSuperPower)
				{
					bonusController.SuperPower();
				}
				else
				{
					bonusController.SetType(10);
				}
			}
		}
		SpawnFxExplose();
		if (chicken)
		{
			AchivermentManager.coutChickenKill++;
			Singleton<AchivermentManager>.Instance.UpdateData();
			Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_ENEMY_DIE);
		}
		else
		{
			Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_STONE_EXPLOSE);
		}
		Destroy();
	}

	private void SpawnFxExplose()
	{
		// The special explosion is used when the last death shot roll passed and for chickens;
		// plain stones use ExStone.
		if (randomFireSpecial != -1f && randomFireSpecial <= maxFireSpecial)
		{
			PoolUtils.Spawn("ExplosionSpecial", base.transform.position, Quaternion.identity);
		}
		else if (!chicken)
		{
			PoolUtils.Spawn("ExStone", base.transform.position, Quaternion.identity);
		}
		else
		{
			PoolUtils.Spawn("ExplosionSpecial", base.transform.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// Hops children 0 and 1 in place over 0.2 s, with a jump power of their local y plus 0.1. Only
	/// child 0's tween clears checkTake when it finishes.
	/// </summary>
	private void TakeDmg()
	{
		checkTake = true;
		base.transform.GetChild(0).DOLocalJump(base.transform.GetChild(0).localPosition, base.transform.GetChild(0).localPosition.y + 0.1f, 1, 0.2f).OnComplete(EndTake);
		base.transform.GetChild(1).DOLocalJump(base.transform.GetChild(1).localPosition, base.transform.GetChild(1).localPosition.y + 0.1f, 1, 0.2f);
		if (mPlayerController.typeBull == 8)
		{
			PoolUtils.Spawn("EffHitBull8", mTransform.position + Vector3.up / 2f, Quaternion.identity);
		}
	}

	private void EndTake()
	{
		checkTake = false;
	}

	private void StartAnim()
	{
		// Called by name through Invoke from Init; it does nothing when there is no child
		// Animator.
		if (base.transform.GetComponentInChildren<Animator>() != null)
		{
			base.transform.GetComponentInChildren<Animator>().SetInteger("state", 1);
		}
	}
}
