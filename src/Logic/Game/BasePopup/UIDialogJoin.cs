/*
 * Lets the player type a room code and join that PvP room. OnValueChange runs on each edit, checks
 * the code and whether the player can afford its bet, shows the outcome in txtNoteCode, and only
 * on success stores the code in codeRoomJoin. ClickJoin reads that field, checks campaign
 * progress, then hides the popup and starts the join with a config built from the code.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class UIDialogJoin : SingletonPopup<UIDialogJoin>
{
	public Button btnClose;
	public Button btnJoin;
	public InputField inputCode;
	public Text txtNoteCode;

	/// <summary>
	/// Zero means no valid, affordable code is ready; ClickJoin does nothing while it is zero.
	/// </summary>
	public int codeRoomJoin = 0;

	void Start()
	{
		btnClose.onClick.AddListener(() => { ClickClose(); });
		btnJoin.onClick.AddListener(() => { ClickJoin(); });
	}

	public void Show()
	{
		Show(null, true, null);
	}

	void ClickClose()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		Hide();
	}

	void ClickJoin()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		if (codeRoomJoin == 0)
		{
			return;
		}

		// Players whose saved level is below 5 are stopped with a message before any join state
		// changes.
		if (DecodeData.Get(GAMESTATE.LEVEL, 0) < 5)
		{
			SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first,4));
			return;
		}

		BetTypeAmount betTypeAmount = RoomCodeFactory.ConvertRoomCodeToBetType(codeRoomJoin);
		GameManager.difficultLevelCampaign = 0;
		DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 35);

		// The room setup runs in the hide callback, after the popup has closed.
		Hide(() =>
		{
			// Crystal5 and Crystal7 codes bet crystals and every other amount bets gold; only
			// Crystal7 also switches to the super 1v1 mode with full skills and disables
			// super-league skins.
			BetType betType = (betTypeAmount == BetTypeAmount.Crystal5 || betTypeAmount == BetTypeAmount.Crystal7) ? BetType.Crystal : BetType.Gold;
			PVPType pvpType = PVPType.PvP1vs1;
			if (betTypeAmount == BetTypeAmount.Crystal7)
			{
				ItemManager.isPvpFullSkill = true;
				ItemManager.DisableSkinSuperLeague();
				pvpType = PVPType.PvP1vs1Super;
			}

			PvPGameConfig config = PvPGameConfig.CreateGameConfig(2, RoomCodeFactory.RoomCodeToCoin(codeRoomJoin), betType, codeRoomJoin.ToString(), pvpType,3);
			config.roomFilters = UIQuickPlay1vs1.GetCreateRoomFilter();
			TSingleton<PvPGameFlowHandler>.Instance.JoinRoomWithCode(config);
		});
	}

	public void OnValueChange()
	{
		// Cleared first so that any failed check below leaves the join button inert.
		codeRoomJoin = 0;
		string strRoomCode = inputCode.text;
		int intRoomCode = 0;

		// Red marks an error; the text turns yellow only in the accepted branches.
		txtNoteCode.color = Color.red;
		if (!int.TryParse(strRoomCode, out intRoomCode))
		{
			txtNoteCode.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_code_room_not_valid);
			return;
		}

		BetTypeAmount betTypeAmount = RoomCodeFactory.ConvertRoomCodeToBetType(intRoomCode);
		if (betTypeAmount == BetTypeAmount.Null)
		{
			txtNoteCode.text = LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_code_room_not_valid);
			return;
		}

		int amount = RoomCodeFactory.RoomCodeToCoin(intRoomCode);
		if (betTypeAmount == BetTypeAmount.Crystal5 || betTypeAmount == BetTypeAmount.Crystal7)
		{
			if (Singleton<GoldInapp>.Instance.CheckCrystal(amount))
			{
				txtNoteCode.color = Color.yellow;
				txtNoteCode.text = LocalizationManager.Instance.GetLocalizedValue("msg_bet_amount_crystal", amount);
				codeRoomJoin = intRoomCode;
			}
			else
			{
				txtNoteCode.text = LocalizationManager.Instance.GetLocalizedValue("msg_not_enough_x_crystal", amount);
			}
		}
		else
		{
			if (Singleton<GoldInapp>.Instance.CheckGold(amount))
			{
				txtNoteCode.color = Color.yellow;
				txtNoteCode.text = LocalizationManager.Instance.GetLocalizedValue("msg_bet_amount_gold", amount);
				codeRoomJoin = intRoomCode;
			}
			else
			{
				txtNoteCode.text = LocalizationManager.Instance.GetLocalizedValue("msg_not_enough_x_gold", amount);
			}
		}
	}
}
