/*
 * Runs the in-game HUD and the end-of-round screens: Start wires the pause, win, lose and PvP
 * buttons, a gameplay track starts, and each button becomes a scene load or a popup. Most exits
 * pass one gate: an interstitial is tried only when the spam check and a remote config flag both
 * pass and an ad is loaded, and the follow-up runs as the ad's callback or at once. Revives are
 * priced from the save-me dialog, the VIP level, earlier crystal revives this round, or the
 * per-boss tables, and each revive hides the save-me dialog and opens DialogPauseAds. After a
 * round, an offer chain driven by ItemManager.typeInappShow may show one sale or subscription
 * popup before the win, lose or endless result. Shared state lives mostly in static fields of
 * ItemManager and GameManager and in PlayerPrefs, which these methods read and reset.
 */
using ABIPlugins;
using BraroTo;
using DG.Tweening;
using Localization;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;



public class UIGameplay : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so code elsewhere can reach the live HUD as UIGameplay.instance; a later
	/// instance overwrites it.
	/// </summary>
	public static UIGameplay instance;
	public GameObject bgVideo;
	public GameObject bgGame;
	public Button btnPause;
	public GameObject fxWin;
	public GameObject fxLose;
	public GameObject dialogWin;
	public GameObject dialogLose;
	public GameObject dialogOutOfTime;
	public GameObject dialogEndless;
	public GameObject dialogSaveMe;
	public GameObject dialogSpecialResult;
	public GameObject dialogSpecialDroneResult;
	public Score scoreController;
	public GameObject BotContent;
	public GameObject bgDark;
	public UIRecommendInGame uiRecommend;
	public UIDoubleGold uiDoubleGold;
	public UIQuestProgress uiQuest;
	public bool isShowReviveBoss;

	/// <summary>
	/// Gold price of a boss revive, indexed by GameManager.Instance.dieByBossCampaign - 1, so the
	/// 40 entries cover values 1 to 40; for example a value of 3 reads index 2 and costs 10000
	/// gold.
	/// </summary>
	public static int[] reviveGoldBoss = {
		5000, 5000, 10000, 10000, 10000,
		20000, 20000, 20000, 20000, 30000,
		30000, 30000, 30000, 30000, 40000,
		40000, 40000, 40000, 40000, 40000,
		50000, 50000, 50000, 50000, 50000,
		50000, 50000, 60000, 60000, 60000,
		60000, 60000, 60000, 60000, 60000,
		70000, 70000, 70000, 70000, 70000,
	};

	/// <summary>
	/// Crystal price of a boss revive, indexed like reviveGoldBoss; a value of 6 reads index 5 and
	/// costs 2 crystals, replacing whatever GetCrystalRelife worked out from VIP or level.
	/// </summary>
	public static int[] reviveCrystalBoss = {
		1, 1, 1, 1, 1,
		2, 2, 2, 2, 2,
		2, 2, 2, 3, 3,
		3, 3, 3, 3, 3,
		3, 3, 3, 3, 4,
		4, 4, 4, 4, 4,
		4, 4, 4, 4, 4,
		8, 8, 8, 8, 8,
	};

	[Header("Win")]
	public Button btnHomeWin;
	public Button btnHome;
	public Button btnReplayWin;
	public Button btnNext;

	[Header("Lose")]
	public Button btnUpgrade;
	public Button btnHomeLose;
	public Button btnHomeTournament;
	public Button btnReplayLose;
	public Button btnHelp;

	[Header("PVP")]
	public Button btnReplayPVPWin;
	public Button btnRefindWin;
	public Button btnReplayPVPLose;
	public Button btnRefindLose;

	/// <summary>
	/// Shows the crystal revive price on the save-me dialog, refreshed by ShowSaveMe.
	/// </summary>
	public Text txtRelifeCrystal;

	/// <summary>
	/// Read only by ClickHomeWin; LoadHomeOrEvent checks GameManager.Instance.isEvent instead.
	/// </summary>
	public bool isEvent;

	/// <summary>
	/// When true, EndReplay reopens the item popup in endless form, revives mark "SaveGameNew"
	/// outside tournaments, and at the last level together with bossLevel ClickNextLevel refreshes
	/// the tournament detail.
	/// </summary>
	public bool endless;

	public bool bossLevel;

	/// <summary>
	/// Passed to DialogInapp when gold runs short, and a value of 81 makes ClickHelp use help entry
	/// 80.
	/// </summary>
	public int indexShow;

	/// <summary>
	/// Count of paid crystal revives this round; ClickRelifeCrystal raises it only after charging,
	/// so GetCrystalRelife quotes the next revive higher for VIP players.
	/// </summary>
	public int countRelife = 0;

	/// <summary>
	/// Set by both replay handlers before any ad or scene load starts.
	/// </summary>
	public bool isClickReplay;

	[Header("BossWord")]
	public Text userActive;

	public bool isBossWorld;

	[Header("ClanBoss")]
	public bool isClanBoss;
	public CameraFollow mCamera;
	public int countBgMusic;

	/// <summary>
	/// Holds the first random draw in PlayMusicBackground; the redraw loop compares against it.
	/// </summary>
	private int lastBgMusic;

	/// <summary>
	/// Collider state flipped by BoxEnable; starts enabled.
	/// </summary>
	private bool isEnable = true;

	/// <summary>
	/// Assigning the static instance in Awake makes it available before any Start runs; the quest
	/// card drop rate is loaded from saved data with 0 as default.
	/// </summary>
	void Awake()
	{
		instance = this;
		ItemManager.dropRateQuest = DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0);
	}

	/// <summary>
	/// Every button is optional: a null reference is skipped, so the component works with whichever
	/// subset is assigned. Both PvP replay buttons share ClickReplay and both refind buttons share
	/// ClickRefind.
	/// </summary>
	void Start()
	{
		// Cleared each time the gameplay HUD starts.
		ItemManager.checkWatchVideoBonus = 0;
		var isBossNewGame = GameManager.Instance.bossCampaign;
		if (btnPause != null)
		{
			btnPause.onClick.AddListener(delegate
			{
				ClickPause();
			});
		}
		
		PlayMusicBackground();
		if (btnHomeWin != null)
		{
			btnHomeWin.onClick.AddListener(delegate
						{
				ClickHomeWin();
			});

		}


		if (btnHome != null)
		{
			btnHome.onClick.AddListener(delegate
						{
				ClickHome();
			});
		}
		if (btnReplayWin != null)
		{
			btnReplayWin.onClick.AddListener(delegate
						{
				ClickReplayWin();
			});
		}
		if (btnNext != null)
		{
			btnNext.onClick.AddListener(delegate
						{
				ClickNextLevel();
			});
		}
		if (btnUpgrade != null)
		{
			btnUpgrade.onClick.AddListener(delegate
										{
				ClickUpgrade();
			});
		}
		if (btnHomeLose != null)
		{
			btnHomeLose.onClick.AddListener(delegate
						{
				ClickHomeLose();
			});
		}
		if (btnHomeTournament != null)
		{
			btnHomeTournament.onClick.AddListener(delegate
						{
				ClickHomeTournament();
			});
		}
		if (btnReplayLose != null)
		{
			btnReplayLose.onClick.AddListener(delegate
						{
				ClickReplayLose();
			});
		}

		if (btnReplayPVPWin != null)
		{
			btnReplayPVPWin.onClick.AddListener(delegate 
						{
				ClickReplay();
			});
		}
		if (btnRefindWin != null)
		{
			btnRefindWin.onClick.AddListener(delegate 
						{
				ClickRefind();
			});
		}
		if (btnReplayPVPLose != null)
		{
			btnReplayPVPLose.onClick.AddListener(delegate 
						{
				ClickReplay();
			});
		}
		if (btnRefindLose != null)
		{
			btnRefindLose.onClick.AddListener(delegate 
						{
				ClickRefind();
			});
		}
		if (btnHelp != null)
		{
			btnHelp.onClick.AddListener(delegate
						{
				ClickHelp();
			});
		}
		// In the tutorial the pause button is hidden; ClickPause and the Escape handler also
		// ignore tutorial rounds.
		if (GameContext.Instance.isTutorial)
		{
			btnPause.gameObject.SetActive(false);
		}

		// Quest progress appears only from saved level 4 up, when quests are available and the
		// widget is assigned.
		if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 4 && ItemManager.isQuestAvaiable && uiQuest != null)
		{
			uiQuest.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Swaps the video and static backgrounds; if neither is active in the hierarchy nothing
	/// changes.
	/// </summary>
	public void ClickChangeBG()
	{
		if (bgVideo.activeInHierarchy)
		{
			bgVideo.SetActive(false);
			bgGame.SetActive(true);
		}
		else
		if (bgGame.activeInHierarchy)
		{
			bgVideo.SetActive(true);
			bgGame.SetActive(false);
		}
	}

	public void PlayMusicBackground()
	{
		// Boss World rounds use the boss theme; other rounds pick one of four gameplay tracks.
		if (GameManager.Instance.isBossWorld)
		{
			SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_BOSS_WORLD, true);
		}
		else
		{
			int random = UnityEngine.Random.Range(0, 4);
			// The first draw is stored and the loop redraws until it differs, so the track played
			// is one of the three indices other than that first draw; a first draw of 2 leaves 0,
			// 1 or 3.
			lastBgMusic = random;
			while (random == lastBgMusic)
			{
				random = UnityEngine.Random.Range(0, 4);
			}

			switch (random)
			{
				case 0:
					SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_GAMEPLAY1, true);
					break;
				case 1:
					SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_GAMEPLAY2, true);
					break;
				case 2:
					SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_GAMEPLAY3, true);
					break;
				case 3:
					SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_GAMEPLAY4, true);
					break;
			}
		}
	}

	/// <summary>
	/// Hides the bottom HUD and the pause button together; BotContent must be assigned, the pause
	/// button may be missing.
	/// </summary>
	public void HideUiObj()
	{
		BotContent.SetActive(false);
		if (btnPause != null)
		{
			btnPause.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the bottom HUD and the pause button together, mirroring HideUiObj.
	/// </summary>
	public void ShowUiObj()
	{
		BotContent.SetActive(true);
		if (btnPause != null)
		{
			btnPause.gameObject.SetActive(true);
		}
	}

	

	/// <summary>
	/// Pausing is refused before the second move, while a win is pending, and in the tutorial. The
	/// endless state is saved before the pause popup opens.
	/// </summary>
	void ClickPause()
	{
		if (GameManager.Instance.countMove < 2 || GameManager.state == GameManager.State.WaitWin || GameContext.Instance.isTutorial)
		{
			return;
		}

		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		GameManager.Instance.SaveEndless();
		SingletonPopup<UIPause>.Instance.PauseActive();
	}

	/// <summary>
	/// Escape acts as the back key. Guards run in order: rate dialog, tutorial, both PvP modes,
	/// then the save-me dialog (close the top stacked popup, or skip the revive when none is
	/// stacked), then the endless dialog, then result and idle states and the pause-ads flag; only
	/// past all of them does it toggle pause.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (ItemManager.isShowRate)
			{
				return;
			}
			if (GameContext.Instance.isTutorial)
			{
				return;
			}
			if (GameManager.Instance.multiPlayer)
			{
				return;
			}
			if (GameManager.Instance.fourPvP)
			{
				return;
			}
			if (dialogSaveMe != null && dialogSaveMe.activeInHierarchy)
			{
				if (PopupManager.Instance.popupStacks.Count > 0)
				{
					PopupManager.Instance.popupStacks.Peek().Hide();
				}
				else
				{
					UISaveMe.instance.ClickSkip();
				}
				return;
			}

			if (dialogEndless != null && dialogEndless.activeInHierarchy)
			{
				dialogEndless.SetActive(false);
				return;
			}
			if (GameManager.state == GameManager.State.WaitWin)
			{
				return;
			}
			if (GameManager.state == GameManager.State.Win)
			{
				return;
			}
			else
			if (GameManager.state == GameManager.State.Idle)
			{
				return;
			}
			if (GameManager.state == GameManager.State.WinMulti)
			{
				return;
			}
			if (GameManager.state == GameManager.State.LoseMulti)
			{
				return;
			}
			if (GAMESTATE.isPauseAds)
			{
				return;
			}
			// A time scale of zero is taken as paused, so Escape resumes through the pause popup;
			// otherwise it opens pause with the same guards as ClickPause, or resumes
			// DialogPauseAds when no pause popup exists.
			if (Time.timeScale == 0)
			{
				if (SingletonPopup<UIPause>.Instance != null)
				{
					SingletonPopup<UIPause>.Instance.ClickResume();
				}
			}
			else
			{
				if (SingletonPopup<UIPause>.Instance != null)
				{
					if (GameManager.Instance.countMove < 2 || GameManager.state == GameManager.State.WaitWin || GameContext.Instance.isTutorial)
					{
						return;
					}

					SingletonPopup<UIPause>.Instance.PauseActive();
				}
				else if (SingletonPopup<DialogPauseAds>.Instance != null)
				{
					SingletonPopup<DialogPauseAds>.Instance.ClickResume();
				}

			}
		}
	}

	/// <summary>
	/// Same interstitial gate as CheckShowAd, ending in the Tournament scene whether or not an ad
	/// plays.
	/// </summary>
	void ClickHomeTournament()
	{
		if (ItemManager.Instance.
			CheckSpamInter() && FBRemoteConfigManager.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
		{
			if (AdmobManager.Instance.IsInterAvailable)
			{
				// LoadInter records 1 when an interstitial was ready and 0 when it was not.
				AnalysticManager.Instance.LoadInter(1);
				AdmobManager.Instance.ShowInterstitial(delegate
				{
					WaitScene.Instance.LoadScene("Tournament");
				});
			}
			else
			{
				AnalysticManager.Instance.LoadInter(0);
				WaitScene.Instance.LoadScene("Tournament");
			}
		}
		else
		{
			WaitScene.Instance.LoadScene("Tournament");
		}
	}
	/// <summary>
	/// Resets PvP session flags and hides the floating cross ad first. A tutorial round ends by
	/// marking the tutorial passed and loading level select.
	/// </summary>
	void ClickHomeWin()
	{
		ItemManager.isReplayPvP = false;
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		ItemManager.isPvpFullSkill = false;
		ItemManager.EnableSkinSuperLeague();
		ItemManager.CheckResetPVPRandomShip();
		ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
		if (GameContext.Instance.isTutorial)
		{
			Player.PassFirstToutorial();
			WaitScene.Instance.LoadScene("ChoseLevel");
			return;
		}
		else if (isEvent)
		{
			WaitScene.Instance.LoadScene("Event");
		}
		// On the first-game path at levels 4 and 8, an unrated player outside events sees the rate
		// dialog, whose close goes to LoadHomeOrEvent with no ad; every other case goes through
		// CheckShowAdClickHome.
		if (ItemManager.statusFirstGame)
		{
			if (GameManager.levelScene == 4 || GameManager.levelScene == 8)
			{
				if (PlayerPrefs.GetInt("RateGame", 0) == 0 && !GameManager.Instance.isEvent)
				{
					SingletonPopup<DialogRateGame>.Instance.Show(delegate
					{
						LoadHomeOrEvent();
					});
				}
				else
				{
					CheckShowAdClickHome();
				}
			}
			else
			{
				CheckShowAdClickHome();
			}
		}
		else
		{
			CheckShowAdClickHome();
		}
	}

	/// <summary>
	/// Clears the per-round power-up flags and sets the listener volume back to MAX_VOLUME before
	/// leaving, since static fields keep their values across scene loads.
	/// </summary>
	public void ClickHome()
	{
		ItemManager.isReplayPvP = false;
		ItemManager.isPvpFullSkill = false;
		ItemManager.EnableSkinSuperLeague();
		ItemManager.CheckResetPVPRandomShip();
		ItemManager.isPause = false;
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		ItemManager.life = false;
		ItemManager.powerUp = false;
		ItemManager.superPower = false;
		AudioListener.volume = SoundManager.MAX_VOLUME;
		// PvP rounds leave the room first; the destination is chosen inside the LeaveRoom
		// callback.
		if (GameManager.Instance.fourPvP || GameManager.Instance.multiPlayer)
		{
			ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
			PvPGameFlowHandler.Instance.LeaveRoom(() =>
			{
				// The PvP sale popup needs the purchase check, a multiplayer round, three or more
				// consecutive wins, no earlier showing and no X2 matches left; the flag is set
				// right after Show so it is not offered again while it stays true.
				if (ItemManager.Instance.CheckShowPopupInapp() && GameManager.Instance.multiPlayer
				&& ItemManager.pvpWinConsecutive >= 3 && !ItemManager.isShowX2InappPVP
				&& ItemManager.Instance.GetPVPMatchX2() <= 0)
				{
					SingletonPopup<UIPVPSale>.Instance.Show(() =>
					{
						LoadPvPHome(PvPGameFlowHandler.Instance.Config);
					});
					ItemManager.isShowX2InappPVP = true;
				}
				else
				{
					LoadPvPHome(PvPGameFlowHandler.Instance.Config);
				}

			});
		}
		else
		{
			CheckShowAd(() =>
			 {
				WaitScene.Instance.LoadScene("Home");
				if (uiDoubleGold != null)
				{
					uiDoubleGold.CheckTurnDontWatchVideo();
				}
			});
		}
	}

	/// <summary>
	/// An ad is tried only when CheckSpamInter passes and the remote flag equals 1. If an
	/// interstitial is loaded, callback is handed to it; otherwise callback runs immediately.
	/// </summary>
	void CheckShowAd(System.Action callback)
	{
		if (ItemManager.Instance.
			CheckSpamInter() && FBRemoteConfigManager.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
		{
			if (AdmobManager.Instance.IsInterAvailable)
			{
				AnalysticManager.Instance.LoadInter(1);
				AdmobManager.Instance.ShowInterstitial(callback);
			}
			else
			{
				AnalysticManager.Instance.LoadInter(0);
				callback();
			}
		}
		else
		{
			callback();
		}
	}

	/// <summary>
	/// Same resets as ClickHome. PvP rounds leave the room and then go through LoadHomeOrEvent,
	/// which for PvP calls LeaveRoom itself before picking the scene.
	/// </summary>
	void ClickHomeLose()
	{
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		ItemManager.isPvpFullSkill = false;
		ItemManager.EnableSkinSuperLeague();
		ItemManager.CheckResetPVPRandomShip();
		ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
		ItemManager.isPause = false;
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		ItemManager.life = false;
		ItemManager.powerUp = false;
		ItemManager.superPower = false;
		ItemManager.isReplayPvP = false;
		if (GameManager.Instance.fourPvP || GameManager.Instance.multiPlayer)
		{
			ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
			PvPGameFlowHandler.Instance.LeaveRoom(() =>
			{
				{
					LoadHomeOrEvent();
				}
			});
		}
		else
		{
			CheckShowAdClickHome();
		}
	}

	/// <summary>
	/// CheckShowAd with LoadHomeOrEvent as the fixed follow-up.
	/// </summary>
	public void CheckShowAdClickHome()
	{
		if (ItemManager.Instance.
			CheckSpamInter() && FBRemoteConfigManager.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
		{
			if (AdmobManager.Instance.IsInterAvailable)
			{
				AnalysticManager.Instance.LoadInter(1);
				AdmobManager.Instance.ShowInterstitial(LoadHomeOrEvent);
			}
			else
			{
				AnalysticManager.Instance.LoadInter(0);
				LoadHomeOrEvent();
			}
		}
		else
		{
			LoadHomeOrEvent();
		}
	}

	/// <summary>
	/// Same follow-up as the one CheckShowAdClickHome passes to the interstitial.
	/// </summary>
	void CallbackShowInterClickHome()
	{
		LoadHomeOrEvent();
	}

	/// <summary>
	/// typePopupShow is the result code used by CheckShowPopupAfterSale: 1 win, 0 lose, 2 endless.
	/// Offers are rolled only when the ad handler's next action is ShowAdsRemain; with
	/// rateInappPopupEndgame at 30, a draw of 0 to 29 enters the offer chain and 30 to 99 goes
	/// straight to the result.
	/// </summary>
	public void ShowInappPopup(int typePopupShow)
	{
		var showAdsAction = AdmobManager.Instance.handler.GetNextAdShowAction();
		MGDebug.Log(DevId.Quarelix, showAdsAction.ToString());

		if (showAdsAction == AdShowAction.ShowAdsRemain)
		{
			int random = UnityEngine.Random.Range(0, 100);
			if (random < ItemManager.rateInappPopupEndgame)
			{
				CheckShowInapp(typePopupShow);
			}
			else
			{
				CheckShowPopupAfterSale(typePopupShow);
			}
		}
		else
		{
			CheckShowPopupAfterSale(typePopupShow);
		}
	}

	/// <summary>
	/// Destination priority: event scene, then PvP (leave the room, then the config's PvP home, the
	/// clan fight home, or endless selection), then Home.
	/// </summary>
	void LoadHomeOrEvent()
	{
		if (GameManager.Instance.isEvent)
		{
			WaitScene.Instance.LoadScene("Event");
		}
		else if (GameManager.Instance.fourPvP || GameManager.Instance.multiPlayer)
		{
			ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
			PvPGameFlowHandler.Instance.LeaveRoom(() =>
			{
				if (PvPGameFlowHandler.Instance.Config != null)
				{
					LoadPvPHome(PvPGameFlowHandler.Instance.Config);
				}
				else if (GameManager.Instance.multiClanTour)
				{
					WaitScene.Instance.LoadScene("ClanFightHome");
				}
				else
				{
					WaitScene.Instance.LoadScene("EndLessChose");
				}
			});
		}
		else
		{
			WaitScene.Instance.LoadScene("Home");
			if (uiDoubleGold != null)
			{
				uiDoubleGold.CheckTurnDontWatchVideo();
			}
		}
	}

	/// <summary>
	/// Boss campaign replays through the boss loader and level 0 through the upgrade scene. Other
	/// levels reopen the item popup in non-endless form, after the rate dialog at levels 4 and 8 on
	/// the first-game path, or after the interstitial gate otherwise.
	/// </summary>
	void ClickReplayWin()
	{
		isClickReplay = true;
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		if (GameManager.Instance.bossCampaign)
		{
			WaitScene.Instance.LoadScene("LoadingBoss");
			return;
		}
		else
		if (GameManager.levelScene == 0)
		{
			WaitScene.Instance.LoadScene("Upgrade");
			return;
		}
		if (ItemManager.statusFirstGame)
		{
			if (GameManager.levelScene == 4 || GameManager.levelScene == 8)
			{
				if (PlayerPrefs.GetInt("RateGame", 0) == 0)
				{
					// Only the rate dialog path also hides dialogWin before reopening the item
					// popup.
					SingletonPopup<DialogRateGame>.Instance.Show(delegate
																{
						dialogWin.SetActive(false);
						SingletonPopup<UICustomItem>.Instance.Show(false);
					});
				}
				else
				{
					if (ItemManager.Instance.
				CheckSpamInter() && FBRemoteConfigManager.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
					{
						if (AdmobManager.Instance.IsInterAvailable)
						{
							AnalysticManager.Instance.LoadInter(1);
							AdmobManager.Instance.ShowInterstitial(delegate
							{
								SingletonPopup<UICustomItem>.Instance.Show(false);
							});
						}
						else
						{
							AnalysticManager.Instance.LoadInter(0);
							SingletonPopup<UICustomItem>.Instance.Show(false);
						}
					}
					else
					{
						SingletonPopup<UICustomItem>.Instance.Show(false);
					}
				}
			}
			else
			{
				if (ItemManager.Instance.
				CheckSpamInter() && FBRemoteConfigManager.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
				{
					if (AdmobManager.Instance.IsInterAvailable)
					{
						AnalysticManager.Instance.LoadInter(1);
						AdmobManager.Instance.ShowInterstitial(delegate
						{
							SingletonPopup<UICustomItem>.Instance.Show(false);
						});
					}
					else
					{
						AnalysticManager.Instance.LoadInter(0);
						SingletonPopup<UICustomItem>.Instance.Show(false);
					}
				}
				else
				{
					SingletonPopup<UICustomItem>.Instance.Show(false);
				}
			}
		}
		else
		{
			if (ItemManager.Instance.
				CheckSpamInter() && FBRemoteConfigManager.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
			{
				if (AdmobManager.Instance.IsInterAvailable)
				{
					AnalysticManager.Instance.LoadInter(1);
					AdmobManager.Instance.ShowInterstitial(delegate
					{
						SingletonPopup<UICustomItem>.Instance.Show(false);
					});
				}
				else
				{
					AnalysticManager.Instance.LoadInter(0);
					SingletonPopup<UICustomItem>.Instance.Show(false);
				}
			}
			else
			{
				SingletonPopup<UICustomItem>.Instance.Show(false);
			}
		}
	}

	/// <summary>
	/// Same follow-up as the inline interstitial callbacks in ClickReplayWin.
	/// </summary>
	void CallBackShowInterReplayWin()
	{
		SingletonPopup<UICustomItem>.Instance.Show(false);
	}

	/// <summary>
	/// Bomb and invisibility flags are cleared before the ad gate; EndReplay runs after the ad or
	/// at once.
	/// </summary>
	public void ClickReplayLose()
	{
		isClickReplay = true;
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		ItemManager.activeBoom = false;
		ItemManager.activeInvi = false;
		if (ItemManager.Instance.
			CheckSpamInter() && FBRemoteConfigManager.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
		{
			if (AdmobManager.Instance.IsInterAvailable)
			{
				AnalysticManager.Instance.LoadInter(1);
				AdmobManager.Instance.ShowInterstitial(delegate
				{
					EndReplay();
				});
			}
			else
			{
				AnalysticManager.Instance.LoadInter(0);
				EndReplay();
			}
		}
		else
		{
			EndReplay();
		}
	}

	/// <summary>
	/// Same follow-up as the inline callback in ClickReplayLose.
	/// </summary>
	void CallBackShowInterReplayLose()
	{
		EndReplay();
	}

	/// <summary>
	/// PvP replay of the same room, behind the bet check.
	/// </summary>
	void ClickReplay()
	{
		CheckGoldOrCrystal(true);
	}

	/// <summary>
	/// replay picks Replay or QuickPlayOther in QuickPlay. The bet must be affordable in its
	/// currency; a password room with two players is validated by the server first, and a failed
	/// check leaves the room and returns to the PvP home of that config.
	/// </summary>
	void CheckGoldOrCrystal(bool replay)
	{
		var config = PvPGameFlowHandler.Instance.Config;
		if ((config.betType == BetType.Gold && GoldInapp.Instance.CheckGold(config.bet))
					|| (config.betType == BetType.Crystal && GoldInapp.Instance.CheckCrystal(config.bet))
		)
		{
			if (!string.IsNullOrEmpty(config.password) && config.maxPlayer == 2)
			{
				RequestMananger.ValidateBeforePlay((ok) =>
				{
					if (ok)
					{
						QuickPlay(replay);
					}
					else
					{
						PvPGameFlowHandler.Instance.LeaveRoom(() =>
						{
							if (config != null)
							{
								LoadPvPHome(config);
							}
							else
							{
								WaitScene.Instance.LoadScene("EndLessChose");
							}
						});
					}
				});
			}
			else
			{
				QuickPlay(replay);
			}
		}
		else
		{
			// Short on funds: the message follows the bet currency, and the third dialog callback
			// (the slot that resumes the countdown in the revive dialogs) leaves the room and
			// returns to the PvP home, or to endless selection when the config is gone.
			var msg = config.betType == BetType.Gold ? "msg_not_enough_gold_1"
				: "msg_not_enough_crystal_1";
			SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(msg, string.Empty), null,
				() =>
				{
					PvPGameFlowHandler.Instance.LeaveRoom(() =>
					{
						if (PvPGameFlowHandler.Instance.Config != null)
						{
							LoadPvPHome(PvPGameFlowHandler.Instance.Config);
						}
						else
						{
							WaitScene.Instance.LoadScene("EndLessChose");
						}
					});
				}, string.Empty);
		}
	}

	void QuickPlay(bool replay)
	{
		if (replay)
		{
			PvPGameFlowHandler.Instance.Replay();
		}
		else
		{
			PvPGameFlowHandler.Instance.QuickPlayOther();
		}
	}

	/// <summary>
	/// Looks for a new opponent rather than replaying: the room filter is rebuilt from combat
	/// power, written into the current config, the random PvP config is parsed by reference, and
	/// the bet check then runs with replay false.
	/// </summary>
	void ClickRefind()
	{
		ItemManager.isReplayPvP = false;
		var config = PvPGameFlowHandler.Instance.Config;
		UIQuickPlay1vs1.GetQuickRoomFilter(config, ItemManager.combatPower, (roomFilter) =>
		{
			config.roomFilters = roomFilter;
			ItemManager.ParsePvPRandomConfig(ref config);
			CheckGoldOrCrystal(false);
		});
	}

	/// <summary>
	/// Clears the in-level revive flag on both branches, then returns to the setup of the current
	/// mode: boss loader, endless item popup, special drone or special level popup, or the normal
	/// item popup, hiding that mode's result dialog first.
	/// </summary>
	void EndReplay()
	{
		if (uiDoubleGold != null)
		{
			uiDoubleGold.CheckTurnDontWatchVideo();
		}
		if (GameManager.Instance.bossCampaign)
		{
			GameManager.relifeInlevel = false;
			WaitScene.Instance.LoadScene("LoadingBoss");
		}
		else
		{
			GameManager.relifeInlevel = false;
			if (endless)
			{
				dialogEndless.SetActive(false);
				SingletonPopup<UICustomItem>.Instance.Show(true);
			}
			else if (ItemManager.isSpecialMode)
			{
				if (ItemManager.isSpecialDrone)
				{
					dialogSpecialDroneResult.SetActive(false);
					// The drone popup takes levelDroneSpecial - 1, while the special level popup
					// takes levelSpecial as stored.
					SingletonPopup<UIPopupSpecialDrone>.Instance.Show(ItemManager.levelDroneSpecial - 1);
				}
				else
				{
					dialogSpecialResult.SetActive(false);
					SingletonPopup<UILevelSpecial>.Instance.Show(ItemManager.levelSpecial);
				}
			}
			else
			{
				dialogLose.SetActive(false);
				SingletonPopup<UICustomItem>.Instance.Show(false);
			}
		}
	}

	/// <summary>
	/// Special mode clears its power-up flags first. Boss campaign marks isBackBoss and returns to
	/// level select.
	/// </summary>
	public void ClickNextLevel()
	{
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		if (ItemManager.isSpecialMode)
		{
			ItemManager.isPause = false;
			ItemManager.activeBoom = false;
			ItemManager.activeInvi = false;
			ItemManager.life = false;
			ItemManager.powerUp = false;
			ItemManager.superPower = false;
			AudioListener.volume = SoundManager.MAX_VOLUME;
		}
		if (GameManager.Instance.bossCampaign)
		{
			ItemManager.isBackBoss = true;
			WaitScene.Instance.LoadScene("ChoseLevel");
		}
		else
		{
			GameManager.difficultLevelCampaign = 0;
			// Below SyncDataUtil.MAX_LEVEL the level index is raised and level select loaded,
			// after the rate dialog at levels 4 and 8 on the first-game path or after the
			// interstitial gate; finishing level 4 unrated shows the dialog, and levelScene
			// becomes 5 only when it closes.
			if (GameManager.levelScene < SyncDataUtil.MAX_LEVEL)
			{
				if (ItemManager.statusFirstGame)
				{
					if (GameManager.levelScene == 4 || GameManager.levelScene == 8)
					{
						if (PlayerPrefs.GetInt("RateGame", 0) == 0)
						{
							SingletonPopup<DialogRateGame>.Instance.Show(delegate
																		{
								GameManager.levelScene++;
								WaitScene.Instance.LoadScene("ChoseLevel");
								if (uiDoubleGold != null)
								{
									uiDoubleGold.CheckTurnDontWatchVideo();
								}
							});
						}
						else
						{
							GameManager.levelScene++;
							if (ItemManager.Instance.
				CheckSpamInter() && FBRemoteConfigManager.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
							{
								if (AdmobManager.Instance.IsInterAvailable)
								{
									AnalysticManager.Instance.LoadInter(1);
									AdmobManager.Instance.ShowInterstitial(delegate
									{
										WaitScene.Instance.LoadScene("ChoseLevel");
										if (uiDoubleGold != null)
										{
											uiDoubleGold.CheckTurnDontWatchVideo();
										}
									});
								}
								else
								{
									AnalysticManager.Instance.LoadInter(0);

									WaitScene.Instance.LoadScene("ChoseLevel");
									if (uiDoubleGold != null)
									{
										uiDoubleGold.CheckTurnDontWatchVideo();
									}
								}
							}
							else
							{

								WaitScene.Instance.LoadScene("ChoseLevel");
								if (uiDoubleGold != null)
								{
									uiDoubleGold.CheckTurnDontWatchVideo();
								}
							}
						}
					}
					else
					{
						GameManager.levelScene++;
						if (ItemManager.Instance.
				CheckSpamInter() && FBRemoteConfigManager.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
						{
							if (AdmobManager.Instance.IsInterAvailable)
							{
								AnalysticManager.Instance.LoadInter(1);
								AdmobManager.Instance.ShowInterstitial(delegate
								{
									WaitScene.Instance.LoadScene("ChoseLevel");
									if (uiDoubleGold != null)
									{
										uiDoubleGold.CheckTurnDontWatchVideo();
									}
								});
							}
							else
							{
								AnalysticManager.Instance.LoadInter(0);

								WaitScene.Instance.LoadScene("ChoseLevel");
								if (uiDoubleGold != null)
								{
									uiDoubleGold.CheckTurnDontWatchVideo();
								}
							}
						}
						else
						{

							WaitScene.Instance.LoadScene("ChoseLevel");
							if (uiDoubleGold != null)
							{
								uiDoubleGold.CheckTurnDontWatchVideo();
							}
						}
					}
				}
				else
				{
					GameManager.levelScene++;
					if (ItemManager.Instance.
				CheckSpamInter() && FBRemoteConfigManager.Instance.GetIntValue(RemoteConfigKey.is_accept_spam_show_inter) == 1)
					{
						if (AdmobManager.Instance.IsInterAvailable)
						{
							AnalysticManager.Instance.LoadInter(1);
							AdmobManager.Instance.ShowInterstitial(delegate
							{
								WaitScene.Instance.LoadScene("ChoseLevel");
								if (uiDoubleGold != null)
								{
									uiDoubleGold.CheckTurnDontWatchVideo();
								}
							});
						}
						else
						{
							AnalysticManager.Instance.LoadInter(0);

							WaitScene.Instance.LoadScene("ChoseLevel");
							if (uiDoubleGold != null)
							{
								uiDoubleGold.CheckTurnDontWatchVideo();
							}
						}
					}
					else
					{

						WaitScene.Instance.LoadScene("ChoseLevel");
						if (uiDoubleGold != null)
						{
							uiDoubleGold.CheckTurnDontWatchVideo();
						}
					}
				}
			}
			else
			{
				// At the last level the round state is cleared and Home loads directly through
				// SceneManager rather than WaitScene; endless boss levels refresh the tournament
				// detail first.
				ItemManager.activeBoom = false;
				ItemManager.activeInvi = false;
				ItemManager.life = false;
				ItemManager.powerUp = false;
				ItemManager.superPower = false;
				AudioListener.volume = SoundManager.MAX_VOLUME;
				ItemManager.isPause = false;
				GameManager.difficultLevelCampaign = 0;
				if (endless && bossLevel)
				{
					TournamentHandler.Instance.UpdateOnlyTournamentDetail();
				}
				UnityEngine.SceneManagement.SceneManager.LoadScene("Home");
			}
		}
	}

	/// <summary>
	/// Same follow-up as the inline interstitial callbacks in ClickNextLevel.
	/// </summary>
	void CallBackShowInterNextLevel()
	{
		WaitScene.Instance.LoadScene("ChoseLevel");
		if (uiDoubleGold != null)
		{
			uiDoubleGold.CheckTurnDontWatchVideo();
		}
	}

	/// <summary>
	/// Revive without cost: clears endGameSuccess, hides save-me and opens DialogPauseAds, as the
	/// paid revives do on success.
	/// </summary>
	public void ClickRelifeFree()
	{
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
		AnalysticManager.Instance.ClickSaveMe();
		Singleton<EventBackButton>.Instance.endGameSuccess = false;
		dialogSaveMe.SetActive(false);
		SingletonPopup<DialogPauseAds>.Instance.Show();
	}

	public void ClickRelifeGold()
	{
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
		AnalysticManager.Instance.ClickSaveMe();
		// UISaveMe's GoldCost is the price unless dieByBossCampaign is nonzero, in which case
		// reviveGoldBoss overrides it.
		int moneyDown = UISaveMe.instance.GoldCost;
		if (GameManager.Instance.dieByBossCampaign != 0)
		{
			moneyDown = reviveGoldBoss[GameManager.Instance.dieByBossCampaign - 1];
		}

		if (GoldInapp.Instance.CheckGold(moneyDown))
		{
			GoldInapp.Instance.UpdateGold(-moneyDown, SpendGold.Relife);
			Singleton<EventBackButton>.Instance.endGameSuccess = false;
			if (endless && !GameManager.Instance.isTournament)
			{
				// Outside tournaments an endless revive marks "SaveGameNew" in PlayerPrefs.
				PlayerPrefs.SetInt("SaveGameNew", 1);
			}
			dialogSaveMe.SetActive(false);
			SingletonPopup<DialogPauseAds>.Instance.Show();
			var parameters = new Dictionary<string, object>();
			parameters["fb_content_id"] = "Relife";
			FBManager.Instance.PutEventFB("fb_mobile_spent_credits", moneyDown, parameters);
		}
		else
		{
			// The countdown stops while the shortage dialog is up; confirming opens DialogInapp at
			// indexShow, declining resumes the countdown.
			UISaveMe.instance.StopCountDown();
			SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
				() =>
				{
					SingletonPopup<DialogInapp>.Instance.Show(indexShow, true);
				},
				() =>
				{
					UISaveMe.instance.ResumeCountDown();
				}, string.Empty);
		}
	}

	/// <summary>
	/// First revive costs 1 up to levelScene 100 and 2 above. Later revives cost 2 for VIP 5 to 11;
	/// for VIP 12 and up, 2 on the second revive and 4 from the third; below VIP 5 they stay 1. A
	/// nonzero dieByBossCampaign replaces all this with reviveCrystalBoss, so a value of 14 gives
	/// 3.
	/// </summary>
	public int GetCrystalRelife()
	{
		int money = 1;
		if (countRelife != 0)
		{
			if (ItemManager.vip >= 12)
			{
				if (countRelife == 1)
				{
					money = 2;
				}
				else
				{

					money = 4;
				}
			}
			else
			if (ItemManager.vip >= 5 && ItemManager.vip < 12)
			{
				money = 2;
			}
		}
		else
		{
			if (GameManager.levelScene <= 100)
			{
				money = 1;
			}
			else
			{
				money = 2;
			}
		}
		if (GameManager.Instance.dieByBossCampaign != 0)
		{
			money = reviveCrystalBoss[GameManager.Instance.dieByBossCampaign - 1];
		}
		return money;
	}

	/// <summary>
	/// The price is read before countRelife changes, so the charge and the logged amount match;
	/// countRelife rises only after success, which raises the next quote for VIP players.
	/// </summary>
	public void ClickRelifeCrystal()
	{
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
		AnalysticManager.Instance.ClickSaveMe();
		if (GoldInapp.Instance.CheckCrystal(GetCrystalRelife()))
		{
			GoldInapp.Instance.UpdateCrystal(-GetCrystalRelife(), SpendCrystal.Relife);
			Singleton<EventBackButton>.Instance.endGameSuccess = false;
			if (endless && !GameManager.Instance.isTournament)
			{
				PlayerPrefs.SetInt("SaveGameNew", 1);
			}
			dialogSaveMe.SetActive(false);
			SingletonPopup<DialogPauseAds>.Instance.Show();
			var parameters = new Dictionary<string, object>();
			parameters["fb_content_id"] = "Relife";
			FBManager.Instance.PutEventFB("fb_mobile_spent_credits", GetCrystalRelife(), parameters);
			countRelife += 1;
		}
		else
		{
			UISaveMe.instance.StopCountDown();
			SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal),
				() =>
				{
					// A crystal shortage opens DialogInapp with 3 instead of indexShow.
					SingletonPopup<DialogInapp>.Instance.Show(3, true);
				},
				() =>
				{
					UISaveMe.instance.ResumeCountDown();
				}, string.Empty);
		}
	}

	/// <summary>
	/// From saved level 3, or at any raised difficulty, the revive needs a rewarded video and
	/// RelifeDone is handed to the ad manager; earlier levels run it immediately as a coroutine.
	/// </summary>
	public void ClickRelifeVideo()
	{
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
		AnalysticManager.Instance.ClickSaveMe();
		ItemManager.Instance.SetCountClickVideoReward();
		if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 3 || GameManager.difficultLevelCampaign != 0)
		{
			AnalysticManager.Instance.VideoPopupClick("Relife");
			AdmobManager.Instance.ShowVideo(RelifeDone());
		}
		else
		{
			StartCoroutine(RelifeDone());
		}
	}

	/// <summary>
	/// Waits one yield, sets the time scale back to 1 and applies the same revive steps as the paid
	/// paths. The analytics call is wrapped so an exception there is swallowed after the revive is
	/// already applied.
	/// </summary>
	IEnumerator RelifeDone()
	{
		yield return new WaitForSeconds(0);
		Time.timeScale = 1f;
		if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 3 || GameManager.difficultLevelCampaign != 0)
		{
			AnalysticManager.Instance.VideoWatched("Relife");
		}
		Singleton<EventBackButton>.Instance.endGameSuccess = false;
		if (endless && !GameManager.Instance.isTournament)
		{
			PlayerPrefs.SetInt("SaveGameNew", 1);
		}
		dialogSaveMe.SetActive(false);
		SingletonPopup<DialogPauseAds>.Instance.Show();
		var parameters = new Dictionary<string, object>();
		parameters["fb_content_id"] = "Relife";
		try
		{
			FBManager.Instance.PutEventFB("TimesShowVideo", 1f, parameters);

		}
		catch (System.Exception)
		{
		}
	}

	void ClickHelp()
	{
		SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		// GAMESTATE.Url is indexed by levelScene - 1, so level 1 reads entry 0; indexShow 81
		// forces entry 80, and an empty entry opens nothing.
		string sourceHelp = GAMESTATE.Url[GameManager.levelScene - 1];
		if (indexShow == 81)
		{
			sourceHelp = GAMESTATE.Url[80];
		}
		if (sourceHelp == string.Empty)
		{
			return;
		}
		Application.OpenURL(sourceHelp);

	}

	/// <summary>
	/// Refreshes the crystal price label for countRelife 0 to 2, then shows the dialog; from the
	/// fourth revive on, the label keeps its last text.
	/// </summary>
	public void ShowSaveMe()
	{
		if (dialogSaveMe != null)
		{
			if (txtRelifeCrystal != null)
			{
				if (countRelife == 0)
				{
					txtRelifeCrystal.text = "x" + GetCrystalRelife();
				}
				else
				if (countRelife == 1)
				{
					txtRelifeCrystal.text = "x" + GetCrystalRelife();
				}
				else
				if (countRelife == 2)
				{
					txtRelifeCrystal.text = "x" + GetCrystalRelife();
				}
			}
			dialogSaveMe.SetActive(true);
		}
	}

	public void HideSaveMe()
	{
		if (dialogSaveMe != null)
		{
			dialogSaveMe.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the recommended ship, records the first upgrade click, and opens the upgrade scene.
	/// </summary>
	void ClickUpgrade()
	{
		ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
		ItemManager.shipRecommend = 0;
		if (ItemManager.clickUpgradeGame == 0)
		{
			ItemManager.clickUpgradeGame = 1;
		}
		WaitScene.Instance.LoadScene("Upgrade");
		if (uiDoubleGold != null)
		{
			uiDoubleGold.CheckTurnDontWatchVideo();
		}
	}

	/// <summary>
	/// When the app goes to the background during normal play, the round pauses through ClickPause,
	/// which still applies its move and tutorial guards; PvP rounds are not paused here.
	/// </summary>
	void OnApplicationPause(bool isPause)
	{
		if (isPause)
		{
			if (!GameManager.Instance.fourPvP && !GameManager.Instance.multiPlayer)
			{
				if (GameManager.state == GameManager.State.Playing)
				{
					ClickPause();
				}
			}
		}
	}

	/// <summary>
	/// uiAfterShowSale is the result code handed to CheckShowPopupAfterSale once the offer closes,
	/// copied into uiClick for the callbacks. If the purchase popup check fails, the result shows
	/// with no offer.
	/// </summary>
	public void CheckShowInapp(int uiAfterShowSale)
	{
		if (!ItemManager.Instance.CheckShowPopupInapp())
		{
			CheckShowPopupAfterSale(uiAfterShowSale);
			return;
		}
		var uiClick = uiAfterShowSale;
		// ItemManager.typeInappShow steps through the offers: 0 becomes 2 when the starter pack
		// was bought or total play days exceed four times day_starterpack, else 1 or 2 at random;
		// 1 or 2 becomes 3 and marks the subscription shown, or 4 if it was shown already or 5
		// times; 3 becomes 4, and 4 stays 4.
		if (ItemManager.typeInappShow == 0)
		{

			if (PlayerPrefs.GetInt(GAMESTATE.STARTER_PACK_BUYED) == 1 || ItemManager.Instance.GetDayTotalPlay() > ItemManager.day_starterpack * 4)
			{
				ItemManager.typeInappShow = 2;
			}
			else
			{
				var rand = Random.Range(0, 2);
				if (rand == 1)
				{
					ItemManager.typeInappShow = 1;
				}
				else
				{
					ItemManager.typeInappShow = 2;
				}
			}
		}
		else
		if (ItemManager.typeInappShow == 2 || ItemManager.typeInappShow == 1)
		{
			if (ItemManager.isShowedSub)
			{
				ItemManager.typeInappShow = 4;
			}
			else if (ItemManager.Instance.GetCountShowSub((int)SubscriptionManager.showSubscription) >= 5)
			{
				ItemManager.typeInappShow = 4;
			}
			else
			{
				ItemManager.typeInappShow = 3;
				ItemManager.isShowedSub = true;
			}
		}
		else if (ItemManager.typeInappShow == 3)
		{
			ItemManager.typeInappShow = 4;
		}

		switch (ItemManager.typeInappShow)
		{
			// Case 1 shows the starter pack of the day; case 2 shows the best-sale pack only when
			// best sale is on, more than 3 play days have passed and a pack is set, else the saved
			// sale item.
			case 1:
				SingletonPopup<UIRecommendStartpack>.Instance.Show(ItemManager.Instance.GetStarterPackOnDay(), () =>
				{
					CheckShowPopupAfterSale(uiClick);
				});
				break;
			case 2:
				if (GAMESTATE.isBestSale && ItemManager.Instance.GetDayTotalPlay() > 3 && ItemManager.packBestSaling != 0)
				{
					SingletonPopup<UIBestSale>.Instance.Show(ItemManager.packBestSaling, () =>
					{
						CheckShowPopupAfterSale(uiClick);
					});
				}
				else
				{
					SingletonPopup<DialogSaleItem>.Instance.Show(PlayerPrefs.GetInt("ItemSale", 0), true, () =>
					{
						CheckShowPopupAfterSale(uiClick);
					});
				}
				break;
			case 3:
				// With no subscription offer active the subscription step passes straight to the
				// result.
				if ((int)SubscriptionManager.showSubscription != 0)
				{
					ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
					SingletonPopup<UiSubscription>.Instance.Show(() =>
					{
						CheckShowPopupAfterSale(uiClick);
					});
				}
				else
				{
					CheckShowPopupAfterSale(uiClick);
				}
				break;
			case 4:
				// A random sale pack is shown only while its not-sale count is below 3, and the
				// count is updated after it is shown.
				ItemManager.showedPack = ItemManager.Instance.GetSalePackRandom();
				if (ItemManager.Instance.GetCountNotSaleShow((int)ItemManager.showedPack) < 3)
				{
					SingletonPopup<DialogSaleItem>.Instance.ShowRandom(() =>
					{
						CheckShowPopupAfterSale(uiClick);
					}, false);
					ItemManager.Instance.SetCountNotSaleShow((int)ItemManager.showedPack, false);
				}
				else
				{
					CheckShowPopupAfterSale(uiClick);
				}
				break;
		}
	}

	/// <summary>
	/// Maps a close code to a destination: 1 the item popup after hiding the win dialog, 2
	/// EndReplay, 3 level select, 4 home or event, 5 the boss world loop scene.
	/// </summary>
	void CheckClickClose(int typeClick)
	{
		switch (typeClick)
		{
			case 1:
				dialogWin.SetActive(false);
				SingletonPopup<UICustomItem>.Instance.Show(false);
				break;
			case 2:
				EndReplay();
				break;
			case 3:
				WaitScene.Instance.LoadScene("ChoseLevel");
				break;
			case 4:
				LoadHomeOrEvent();
				break;
			case 5:
				WaitScene.Instance.LoadScene("BossWorldLoopy");
				break;
		}
	}

	/// <summary>
	/// Codes: 1 win, 0 lose, 2 endless; any other value shows nothing.
	/// </summary>
	void CheckShowPopupAfterSale(int typePopup)
	{
		switch (typePopup)
		{
			case 1:
				GameManager.Instance.ShowWin();
				break;
			case 0:
				GameManager.Instance.ShowLose();
				break;
			case 2:
				GameManager.Instance.ShowEndLess();
				break;
		}
	}

	void ShowMoreRelifeBoss()
	{
	}

	/// <summary>
	/// Sets "Pass3Days", zeroes the subscription show count, then calls CheckShowInapp with the
	/// endless code 100 times, stepping the typeInappShow chain on each call.
	/// </summary>
	public void TestInapp()
	{
		PlayerPrefs.SetInt("Pass3Days", 1);
		ItemManager.Instance.SetCountShowSub((int)SubscriptionManager.showSubscription, 0);
		for (int i = 0; i < 100; i++)
		{
			CheckShowInapp(2);
		}
	}

	/// <summary>
	/// Flips isEnable and applies it to the BoxCollider2D of the object tagged "Player".
	/// </summary>
	public void BoxEnable()
	{
		if (isEnable)
		{
			isEnable = false;
		}
		else
		if (!isEnable)
		{
			isEnable = true;
		}
		GameObject obj = GameObject.FindWithTag("Player");
		obj.GetComponent<BoxCollider2D>().enabled = isEnable;
	}

	/// <summary>
	/// Arena and clan tour configs go to their own home scenes; every other PvP type goes to
	/// endless selection.
	/// </summary>
	public static void LoadPvPHome(PvPGameConfig config)
	{
		if (config.pvpType == PVPType.PVPArena)
		{
			WaitScene.Instance.LoadScene("ArenaHome");
		}
		else if (config.pvpType == PVPType.PVP1vs1ClanTour)
		{
			WaitScene.Instance.LoadScene("ClanTour");
		}
		else
		{
			WaitScene.Instance.LoadScene("EndLessChose");
		}
	}
}
