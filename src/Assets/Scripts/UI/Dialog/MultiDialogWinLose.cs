/*
 * Shows the end-of-match PvP result panel. On Start it records the outcome: clan tournament
 * requests and win counts, streak counters, daily quest and achievement progress, victory or
 * defeat music, and the reward animation. It then fills the wave, time, reward and point labels
 * and chooses whether the normal button group is visible. OnEnable and OnDisable show and hide
 * floating cross-promotion ads and the dark background. ReplayTimeOut and ShowRejoindCount adjust
 * the replay controls when other code calls them.
 */
using ABIPlugins;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class MultiDialogWinLose : MonoBehaviour
{
	public GameObject x2Reward;
    public Text replay;
    public Text replayMsg;
    public Button replayBtn;

	public GameObject testBug;

	public HorizontalLayoutGroup layoutAward;
	public GameObject normalGroup;
	public Text totalPoint;
	public Text wave;
	public Text gold;
	public Text award;
	public Text bonusPoint;

	public ImageChange awardIcon;

	public bool isWin;

	public bool isClanTour;

	public bool isPvPTeam;

	void Start()
	{
		// In a clan tournament match, the config is requested, the result is pushed, and a win
		// adds one to both the player's and the clan's local win counts.
		if(isClanTour){
			DungRequestBehaviour.mReadClanTourConfig.Request();

			DungRequestBehaviour.mPushClanTourResult.Request(isWin);
			
			if(isWin){
				GAMESTATE.clanTourInfo.mine.winCount ++;
				GAMESTATE.clanTourInfo.myClan.winCount ++;
			}
			
		}
			
		PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
		if (isWin)
		{
			Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_VICTORY2, false);
			DailyQuestManager.countPVPWin = DailyQuestManager.countPVPWin + 1;
			// In a two-player win, the consecutive-win achievement grows only when this opponent
			// has been played at most once. The PvP win streak grows only while no double-reward
			// charge remains. With more players, every win adds to the achievement.
			if (config.maxPlayer == 2)
			{
				PVPPointCalculator pVPPointCalculator = new PVPPointCalculator();
				int playCountThisOpponent = pVPPointCalculator.GetPlayCountThisOpponent(RoomManager.opponentId);
				if (playCountThisOpponent <= 1)
				{
					AchivermentManager.timeWinPVPConsecutive = AchivermentManager.timeWinPVPConsecutive + 1;
				}
				if (Singleton<ItemManager>.Instance.GetPVPMatchX2() <= 0)
				{
					ItemManager.pvpWinConsecutive = ItemManager.pvpWinConsecutive + 1;
				}
			}
			else
			{
				AchivermentManager.timeWinPVPConsecutive = AchivermentManager.timeWinPVPConsecutive + 1;
			}
			Singleton<AchivermentManager>.Instance.UpdateData();
			// A loss resets countPVPWin to 0, so this quest update fires exactly on the second
			// consecutive win.
			if (DailyQuestManager.countPVPWin == 2)
			{
				DailyQuestManager.UpdateData(2, TypeDailyQuest.PVP, 0x17);
			}
			if (config.betType == BetType.Crystal)
			{
				UIRewardAll.instance.ShowOnlyAnim(TypeRewardAll.CRYSTAL);
			}
			else
			{
				UIRewardAll.instance.ShowOnlyAnim(TypeRewardAll.GOLD);
			}
		}
		else
		{
			// A loss clears all three streak counters before refreshing achievements.
			ItemManager.pvpWinConsecutive = 0;
			DailyQuestManager.countPVPWin = 0;
			AchivermentManager.timeWinPVPConsecutive = 0;
			Singleton<AchivermentManager>.Instance.UpdateData();
			Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_DEFEAT, false);
		}

		// Team matches take the wave from the controller's local player, other matches from the
		// level manager. Both paths put TotalMatchTime, formatted with n0, into the gold label.
		if (isPvPTeam) {
			wave.text = "" + TSingleton<PvPGameFlowHandler>.Instance.PVPController.LocalPlayer.wave;
			gold.text = TSingleton<PvPGameFlowHandler>.Instance.TotalMatchTime.ToString("n0");
		} else {
			wave.text = "" + SingletonGame<LevelManager>.Instance.GetWave();
			gold.text = TSingleton<PvPGameFlowHandler>.Instance.TotalMatchTime.ToString("n0");
		}

		if (award != null) {
			int rewardPoint = GameManager.CalculateWinAmount (config, isPvPTeam);
			// In a two-player match with a double-reward charge left, the reward text turns
			// yellow, x2Reward is shown, and -1 is passed to SetPVPMatchX2.
			if(Singleton<ItemManager>.Instance.GetPVPMatchX2() > 0)
			{
				if(config.maxPlayer == 2){
					award.color = Color.yellow;
					if (x2Reward != null) {
						x2Reward.SetActive (true);
					}
					Singleton<ItemManager>.Instance.SetPVPMatchX2 (-1);
				}	
			}
			award.text = rewardPoint.ToString ("n0");
		}
		if (awardIcon != null) {
			// Image 0 is used for crystal bets and image 1 for any other bet type.
			awardIcon.ChangeImageUI (config.betType==BetType.Crystal?0:1);
		}

		if (layoutAward != null) {
			layoutAward.enabled = true;
		}

		UIGameplay.instance.bgDark.SetActive(true);
		// ShowUI sets endGameSuccess on EventBackButton after one second.
		StartCoroutine(ShowUI());

		ShowBonus();
		ShowTotal();

		// Runs for wins and losses alike: the play count and the daily PvP quest update happen for
		// every match shown.
		AchivermentManager.timesPlayPVP++;
		Singleton<AchivermentManager>.Instance.UpdateData();

		DailyQuestManager.UpdateData(1, TypeDailyQuest.PVP,22);

		// normalGroup is hidden in two-player arena matches and in other two-player matches when
		// chat or replay follows the match; in all other cases it is shown.
		if(config.maxPlayer == 2){
			if(ItemManager.pvpMode == PvPMode.PVPArena)
			{
				if(normalGroup != null){
					normalGroup.SetActive(false);
				}
			}else
			{
				// Sync Chat System && Replay Button
				if (!InGameChatManager.Instance.IsGoChatAfterMatch() && !InGameChatManager.Instance.IsReplayAfterMatch())
				{
					if(normalGroup != null){
						normalGroup.SetActive(true);
					}
				}else
				{
					if(normalGroup != null){
						normalGroup.SetActive(false);
					}
				}
			}
		}else
		{
			if(normalGroup != null){
				normalGroup.SetActive(true);
			}
		}

		if (testBug != null) {
			// The test marker is visible only while forceWinTest is set.
			testBug.SetActive (ItemManager.forceWinTest);
		}		

	}

	IEnumerator ShowCrystal()
	{
		yield return new WaitForSeconds (1.0f);
		awardIcon.gameObject.SetActive (true);
	}

	void OnEnable()
	{
	    int lvDecode = DecodeData.Get(GAMESTATE.LEVEL, 1);
	    // The decoded level defaults to 1, so floating ads appear only once it exceeds 3.
	    if(lvDecode > 3)
	        ABIPlugins.Singleton<CrossAdsManager>.Instance.ShowFloatAds();
	}

	void OnDisable()
	{
		UIGameplay.instance.bgDark.SetActive(false);
		ABIPlugins.Singleton<CrossAdsManager>.Instance.HideFloatAds();
	}


	#region Bonus
	private void ShowBonus()
	{
		if (isWin) {
			// A positive winPointEnd is also contributed to the clan as PvP points; losses only
			// show the deducted amount.
			bonusPoint.text = "+" + RoomManager.winPointEnd.ToString("n0");

			if(RoomManager.winPointEnd > 0){
				Singleton<DungRequestBehaviour>.Instance.ContributeClanPoint(ClanPointSupply.PvP, RoomManager.winPointEnd);
			}

		} else {
			bonusPoint.text = "-" + RoomManager.losePointEnd.ToString("n0");
		}
	}
	#endregion
	

	#region Total
	private void ShowTotal()
	{
		// PVP_POINT defaults to 0 when nothing is stored.
		totalPoint.text = string.Empty + DecodeData.Get(GAMESTATE.PVP_POINT, 0);
	}
	#endregion
	
	IEnumerator ShowUI()
	{
		yield return new WaitForSeconds (1.0f);
		Singleton<EventBackButton>.Instance.endGameSuccess = true;
	}
	
	#region Share

	public void ShareWin()
	{
		Singleton<Share>.Instance.ShareScreenshotWithText("http://blog.example/2018/07/game-page.html");
	}

	#endregion

	#region Replay PvP

    /// <summary>
    /// Each control is checked for null, so the method also works on dialogs that lack some of
    /// them.
    /// </summary>
    public void ReplayTimeOut()
    {
        if (replayBtn != null)
        {
            replayBtn.interactable = false;
        }

        if(replay != null)
        {
            replay.gameObject.SetActive(false);
        }

        if(replayMsg != null)
        {
            replayMsg.gameObject.SetActive(false);
        }
    }


	public void ShowRejoindCount(int count)
	{
		// Nothing happens without replayMsg or in arena mode.
		if(replayMsg != null && ItemManager.pvpMode != PvPMode.PVPArena)
		{
			PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
			// The 1v1 variants show one fixed "rejoined" text for any nonzero count. Other types
			// use a singular text for 1 and a plural text for more. A count of 0 hides the message
			// in both cases.
			if(config.pvpType == PVPType.PvP1vs1 || config.pvpType == PVPType.PvP1vs1Chat || 
				config.pvpType == PVPType.PvP1vs1Clan || config.pvpType == PVPType.PvP1vs1Super)
			{
				if(count == 0)
				{
					replayMsg.gameObject.SetActive(false);
				}else
				{
                    replayMsg.gameObject.SetActive(true);
                    replayMsg.text = LocalizationManager.Instance.GetLocalizedValue("txt_opt_rejoined");
				}
			}else
			{
				if(count == 0)
				{
					replayMsg.gameObject.SetActive(false);
				}else if(count == 1)
				{
                    replayMsg.gameObject.SetActive(true);
                    replayMsg.text = LocalizationManager.Instance.GetLocalizedValue("txt_replay_rejoind_1", count);
				}else
				{
                    replayMsg.gameObject.SetActive(true);
                    replayMsg.text = LocalizationManager.Instance.GetLocalizedValue("txt_replay_rejoind", count);
				}
			}
		}
	}

    #endregion
}
