/*
 * Save-me popup shown when the player dies. Enabling it decides which revive options appear and at
 * what price. The first death in a level gets a free revive on early levels; later levels get a
 * mode-dependent gold price, a randomly offered gold button and a video button. Deaths after that
 * get crystal or boss-specific prices. The buttons call UIGameplay's revive handlers and Skip
 * routes to the endless or in-app popup. Disabling resets time scale, the countdown and the
 * optional buttons, and Update drains a radial fill while the countdown runs.
 */
using System.Collections;
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class UISaveMe : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach the live popup; a later instance replaces it.
	/// </summary>
	public static UISaveMe						instance;
	public CountDownNumber						countDownNumber;
	public Button								btnRelifeFree;
	public Button								btnRelifeGold;
	public Button								btnRelifeCrystal;
	public Button								btnRelifeVideo;
	public Button								btnSkip;
	public GameObject							txtResurrect;
	public GameObject							obCountSave;
	public Image								imgAround;
	public Text       							txtCountdown;
	public Text       							txtCrystal;
	public Text       							txtGold;
	private float								timeRun;
	private int       							totalSecond = 5;
	private bool		 						isActiveAround;
	public int        							GoldCost;
    void Awake()
	{
		instance = this;
	}
	void Start()
	{
		// UIGameplay.instance must already be set when this Start runs, since its methods are
		// bound here.
		btnRelifeFree.onClick.AddListener(UIGameplay.instance.ClickRelifeFree);
		btnRelifeGold.onClick.AddListener(UIGameplay.instance.ClickRelifeGold);
		btnRelifeCrystal.onClick.AddListener(UIGameplay.instance.ClickRelifeCrystal);
		btnRelifeVideo.onClick.AddListener(UIGameplay.instance.ClickRelifeVideo);	
		btnSkip.onClick.AddListener(ClickSkip);
	}

	void OnEnable()
	{
		if(ItemManager.isSpecialSkin){
			SpawnEnemyBomb.instance.StopAction();
		}
		Singleton<AnalysticManager>.Instance.ShowSaveMe();
		// With no cross-ads config, the resurrect text is shown and the countdown hidden; with a
		// config, offCountSaveMe chooses between them.
		if (ABIPlugins.Singleton<CrossAdsManager>.Instance.Config != null)
		{
			if (ABIPlugins.Singleton<CrossAdsManager>.Instance.Config.offCountSaveMe)
			{
				txtResurrect.SetActive(true);
				obCountSave.gameObject.SetActive(false);
			}
			else
			{
				txtResurrect.SetActive(false);
				obCountSave.gameObject.SetActive(true);
			}
		}
		else
		{
			txtResurrect.SetActive(true);
            obCountSave.gameObject.SetActive(false);

		}

		// relifeInlevel false means this is the first death in the level.
		if (GameManager.relifeInlevel == false)
		{
			// Levels up to 2 get only the free revive button.
			if (DecodeData.Get(GAMESTATE.LEVEL, 0) <= 2)
			{
				btnRelifeFree.gameObject.SetActive(true);
			}
			else
			{
				ReviveGold reviveGold = new ReviveGold();

				if (GameManager.Instance.endless)
				{
					if (GameManager.Instance.GetGameMode() == GamePlayMode.Tournament)
					{
						GoldCost = TSingleton<TournamentHandler>.Instance.RequireGoldOrCrystal;
					}
					else
					{
						int milestone = EndlessLevelGenerator.GetSaveMileStone;
						GoldCost = reviveGold.EndlessReviveGold(milestone);
					}
					
				}
				else if (GameManager.Instance.isEvent == true)
				{
					GoldCost = reviveGold.EventReviveGold(GameManager.levelScene);
				}
				else
				{
					// Boss campaign passes difficultLevelBoss - 1 as the difficulty, and normal
					// campaign passes difficultLevelCampaign.
					int difficult = GameManager.Instance.bossCampaign
						? GameManager.difficultLevelBoss - 1
						: GameManager.difficultLevelCampaign;
					GoldCost = reviveGold.CampainReviveGold(GameManager.levelScene, difficult);
				}
				
				txtGold.text = GoldCost.ToString("n0");
				// Random.Range on ints excludes the upper bound, so the roll is 0 to 99. Outside
				// campaign, or when the roll is not below showLogicReviveGold, the gold button is
				// always shown.
				int randomRelifeGold = Random.Range(0, 100);
				if (randomRelifeGold < ItemManager.showLogicReviveGold && GameManager.Instance.isCampaign)
				{
					// When no rewarded video is ready, the gold button is shown without a second
					// roll.
					if (TSingleton<AdmobManager>.Instance.IsRewardVideoAvailable == false)
					{
						btnRelifeGold.gameObject.SetActive(true);
					}
					else
					{
						// From wave 4 the chance drops by GetOffsetReduce points for each wave
						// past 3. Example: wave 5 with 350000 gold gives offset 3, so the percent
						// is 100 - 2*3 = 94, and rolls 0-94 (95 of 100 values) show the button.
						int percentRelifeGold = 100;
						if (SingletonGame<LevelManager>.Instance.GetWave() >= 4)
						{
							percentRelifeGold = 100 - (SingletonGame<LevelManager>.Instance.GetWave() - 3) *
								GetOffsetReduce();
						}

						int randomRelifeVideo = Random.Range(0, 100);
						if (randomRelifeVideo <= percentRelifeGold)
						{
							btnRelifeGold.gameObject.SetActive(true);
						}
						else
						{
							btnRelifeGold.gameObject.SetActive(false);
						}
					}
				}
				else
				{
					btnRelifeGold.gameObject.SetActive(true);
				}


				// The video button is shown on every first death past level 2, whether or not an
				// ad is ready.
				btnRelifeVideo.gameObject.SetActive(true);
				if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 3 || GameManager.difficultLevelCampaign != 0)
				{ 
					Singleton<AnalysticManager>.Instance.VideoPopupShow("Relife");
				}
			}
		}
		else
		{
			btnRelifeFree.gameObject.SetActive(false);
			// dieByBossCampaign is used as a 1-based index into UIGameplay's boss revive price
			// arrays, so a value of 1 reads element 0.
			if (GameManager.Instance.dieByBossCampaign != 0)
			{
				txtResurrect.GetComponent<Text>().text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_saveme_boss_campaign);
				btnRelifeCrystal.gameObject.SetActive(true);
				btnRelifeGold.gameObject.SetActive(true);
				Debug.Log($"DieByBossCampaign:{GameManager.Instance.dieByBossCampaign}");
				txtCrystal.text = UIGameplay.reviveCrystalBoss[GameManager.Instance.dieByBossCampaign - 1].ToString();
				txtGold.text = UIGameplay.reviveGoldBoss[GameManager.Instance.dieByBossCampaign - 1].ToString("n0");
				
			}
			else
			{
				btnRelifeCrystal.gameObject.SetActive(true);
				txtCrystal.text = UIGameplay.instance.GetCrystalRelife().ToString();
				// On a later death, the video option returns only on the random chance, in
				// campaign, from level scene 3, and while UIGameplay.countRelife is 0.
				int randomRelifeVideo = Random.Range(0, 100);
				if (randomRelifeVideo < ItemManager.showVideoTurn2Rivive && GameManager.Instance.isCampaign && GameManager.levelScene >= 3 && UIGameplay.instance.countRelife == 0) 
				{
					btnRelifeVideo.gameObject.SetActive(true);	
				}	
			}
			
		}
		
	}

	/// <summary>
	/// Maps current gold to a per-wave penalty. Under 100000 gives 0, and each 100000 band up to
	/// 500000 gives 1 to 4. Each 500000 band then adds one, up to 9 below 3000000, and 3000000 or
	/// more gives 10. Example: 1200000 gold returns 6.
	/// </summary>
	int GetOffsetReduce()
	{
		int offsetPercent = 0;
		if(DecodeData.Get(GAMESTATE.GOLD,0) >= 100000 && DecodeData.Get(GAMESTATE.GOLD,0) < 200000)
			offsetPercent = 1;
		if(DecodeData.Get(GAMESTATE.GOLD,0) >= 200000 && DecodeData.Get(GAMESTATE.GOLD,0) < 300000)
			offsetPercent = 2;
		if(DecodeData.Get(GAMESTATE.GOLD,0) >= 300000 && DecodeData.Get(GAMESTATE.GOLD,0) < 400000)
			offsetPercent = 3;
		if(DecodeData.Get(GAMESTATE.GOLD,0) >= 400000 && DecodeData.Get(GAMESTATE.GOLD,0) < 500000)
			offsetPercent = 4;
		if(DecodeData.Get(GAMESTATE.GOLD,0) >= 500000 && DecodeData.Get(GAMESTATE.GOLD,0) < 1000000)
			offsetPercent = 5;
		if(DecodeData.Get(GAMESTATE.GOLD,0) >= 1000000 && DecodeData.Get(GAMESTATE.GOLD,0) < 1500000)
			offsetPercent = 6;
		if(DecodeData.Get(GAMESTATE.GOLD,0) >= 1500000 && DecodeData.Get(GAMESTATE.GOLD,0) < 2000000)
			offsetPercent = 7;
		if(DecodeData.Get(GAMESTATE.GOLD,0) >= 2000000 && DecodeData.Get(GAMESTATE.GOLD,0) < 2500000)
			offsetPercent = 8;
		if (DecodeData.Get(GAMESTATE.GOLD, 0) >= 2500000 && DecodeData.Get(GAMESTATE.GOLD, 0) < 3000000)
			offsetPercent = 9;
		else if (DecodeData.Get(GAMESTATE.GOLD, 0) >= 3000000)
		{
			offsetPercent = 10;
		}

		return offsetPercent;
	}

	/// <summary>
	/// Freezes time one scaled second after being started.
	/// </summary>
	IEnumerator WaitPause()
	{
		yield return new WaitForSeconds(1f);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Restores timeScale and hides the gold, video and crystal buttons, so the next OnEnable
	/// starts with them hidden. The free button is left as it is, and the later-death branch of
	/// OnEnable hides it explicitly.
	/// </summary>
	void OnDisable()
	{
		Time.timeScale = 1;

		countDownNumber.StopCount();
		imgAround.fillAmount = 1;
		isActiveAround = false;
		btnRelifeGold.gameObject.SetActive(false);
		btnRelifeVideo.gameObject.SetActive(false);
		btnRelifeCrystal.gameObject.SetActive(false);
	}

	public void StopCountDown()
	{
		countDownNumber.StopCount();
		isActiveAround = false;
	}

	public void ResumeCountDown()
	{
		countDownNumber.ResumeCount();
		isActiveAround = true;
	}

	/// <summary>
	/// Time is restored before hiding; endless mode continues through GameManager.ShowEndLess, and
	/// other modes open the in-app popup with index 0.
	/// </summary>
	public void ClickSkip()
	{
		Time.timeScale = 1;
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		gameObject.SetActive(false);
		if(GameManager.Instance.endless)
		{
			GameManager.Instance.ShowEndLess();
		}
		else 
		{
			MGDebug.Log(DevId.Quarelix, "CallShowInapp");
			UIGameplay.instance.ShowInappPopup(0);
		}
	}

	/// <summary>
	/// The fill is the remaining fraction of the 5-second total, e.g. timeRun 2.5 gives 0.5. It
	/// uses scaled deltaTime, so it stalls while timeScale is 0.
	/// </summary>
	void Update ()
	{
		if (isActiveAround)
		{
			timeRun -= Time.deltaTime;
			imgAround.fillAmount = timeRun / totalSecond;
		}
	}
}
