/*
 * Chat entry for a play-with-me challenge. It shows either the full card (level, combat power and
 * bet) or a compact notice. A tap checks campaign level, combat-power range and balance, validates
 * with the server and connects to PvP. Then it announces the join in chat and joins the
 * challenge's room by code. A failed check shows a localized dialog, and a short balance can open
 * the shop. DisablePWM makes the entry unusable after the first accepted tap.
 */
using ABIPlugins;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayWithMeItem : UIMessageBase
{
	public HorizontalLayoutGroup betLayoutGroup;
	public GameObject FullInfoGroup;
	public GameObject pwmRaiseEvent;
	public Text level;
	public Text cp;
	public Text bet;
	public Image betTypeIcon;
    public ImageChange betIcon;
	public RawImage avatar;
	public Button pwmButton;

	public PWMData data { get; set; }
	public ChannelData channelInfo { get; set; }
	/// <summary>
	/// Cleared by DisablePWM; while false, taps are ignored.
	/// </summary>
	bool isWaitingForOpt = true;

	public void SetAdapter(ChatUserData user, PWMData data, ChannelData channel, bool isOptMessage, bool isPrivateChannel)
	{
		this.data = data;
		info = user;
		channelInfo = channel;
		this.isPrivateChannel = isPrivateChannel;

		if (isOptMessage)
		{
			FullInfoGroup.SetActive(true);
			pwmRaiseEvent.SetActive(false);

			if (!string.IsNullOrEmpty(data.time))
			{
				userInfo.text = string.Format("<color=#fb078b>{0}</color> {1}", user.Nickname, data.time);
			}
			else
			{
				userInfo.text = string.Format("<color=#fb078b>{0}</color> {1}", user.Nickname, string.Format("{0:hh:mm:ss tt}", System.DateTime.Now));
			}

			level.text = data.level.ToString();
			cp.text = data.combat.ToString("n0");
			
		   // Bet text gets a "PvP " prefix and group separators, so 5000 shows "PvP 5,000".
		   bet.text = "PvP "+ data.bet.ToString("n0");
		   // Icon index 1 marks a gold bet and index 0 any other bet type.
		   betIcon.ChangeImageUI((data.betType == BetType.Gold) ? 1 : 0, false);
		}
		else
		{
			FullInfoGroup.SetActive(false);
			pwmRaiseEvent.SetActive(true);
			if (!string.IsNullOrEmpty(data.time))
			{
				userInfo.text = string.Format("{0}", data.time);
			}
			else
			{
				userInfo.text = string.Format("{0}", string.Format("{0:hh:mm:ss tt}", System.DateTime.Now));
			}
		}
		// The bet layout group is enabled 0.1 seconds later.
		Invoke("ResizeBetLayout", 0.1f);
	}

	void ResizeBetLayout()
	{
		betLayoutGroup.enabled = true;
	}

	public void OnClickJointPWM()
	{
		if (!isWaitingForOpt)
		{
			return;
		}

		// Players below campaign level 5 are blocked; the message is given 4 as its argument.
		if ((int)DecodeData.Get(GAMESTATE.LEVEL, 1) < 5)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, 4, null), null, null, string.Empty);
			return;
		}

		// Allowed combat power is the challenge's value plus or minus 100000: a 500000 challenge
		// accepts 400000 to 600000 inclusive.
		if (ItemManager.combatPower < data.combat - 100000 ||
			ItemManager.combatPower > data.combat + 100000)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("cp_condition_from_chat"), null, null, string.Empty);
			return;
		}

		// && binds tighter than ||, so this passes when the currency matching betType covers the
		// bet.
		if (data.betType == BetType.Gold && Singleton<GoldInapp>.Instance.CheckGold(data.bet) ||
            data.betType == BetType.Crystal&& Singleton<GoldInapp>.Instance.CheckCrystal(data.bet))
		{
			// Disabled before the asynchronous calls, so a second tap cannot start another join.
			DisablePWM();
			Singleton<WaitScene>.Instance.ShowLoading();
			BraroTo.RequestMananger.ValidateBeforePlay(ok =>
			{
								
					if (ok)
					{
						TSingleton<PvPGameFlowHandler>.Instance.SetPhotoEventCallback(PVPMode.PVPSingle);
						// Once connected, the join is announced first. The game is then set up for
						// 2 players with the challenge's bet and room code, and the room is joined
						// once a filter for the player's combat power is ready.
						TSingleton<PvPGameFlowHandler>.Instance.Connect(success => 
						{
							SendJointPWM();
							ItemManager.maxPlayer = 2;
							Singleton<WaitScene>.Instance.HideLoading();
				        	PvPGameConfig config = PvPGameConfig.CreateGameConfig(2, data.bet, data.betType, data.roomCode.ToString(), PVPType.PvP1vs1Chat, 3);
								
							UIQuickPlay1vs1.GetQuickRoomFilter(config, ItemManager.combatPower, roomFilter =>
							{
								ItemManager.ParsePvPRandomConfig(ref config);
								config.roomFilters = roomFilter;
								TSingleton<PvPGameFlowHandler>.Instance.JoinRoomWithCode(config);
							});
								
						}, 3);
					}
					else
					{
						// Failed validation only hides the loading screen; the entry stays
						// disabled.
						Singleton<WaitScene>.Instance.HideLoading();
					}
			});
		}
		else
		{
			// Short on funds: confirming the dialog opens the in-app dialog at index 0 for gold,
			// or 3 otherwise.
			string finalMsg = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(data.betType == BetType.Gold ?
				LocalizationKey.warning_not_enough_gold : LocalizationKey.warning_not_enough_crystal);
			SingletonPopup<DialogConfirm>.Instance.Show(finalMsg, ()=> {
                SingletonPopup<DialogInapp>.Instance.Show(data.betType == BetType.Gold ? 0 : 3, true);}, null, string.Empty);
		}
	}

	/// <summary>
	/// Marks the game as started from chat and stores the challenge in ItemManager.pwmData. It also
	/// posts a JointPWM message on the private or public channel that the challenge came from.
	/// </summary>
	public void SendJointPWM()
	{
		ItemManager.fromChat = true;
		EventManager.TriggerEvent(EventName.JointPWMEvent, null);
		MessageData messageData = new MessageData(MessageCmd.JointPWM, data.ToJson());
		ItemManager.pwmData = data;
		if (isPrivateChannel)
		{
			ChatHandler.Instance.SendPrivateMessage(channelInfo, messageData);
		}
		else
		{
			ChatHandler.Instance.SendPublishMessage(channelInfo, messageData);
		}
	}

	public void DisablePWM()
	{
		isWaitingForOpt = false;
		pwmButton.interactable = false;
	}
}
