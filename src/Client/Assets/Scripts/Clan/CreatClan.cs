/*
 * Creates a clan from the given ClanInfo with the user's id and name. On status 0 it advances a
 * social daily quest, calls result(true) and then charges 100000 gold and the crystal fee through
 * GoldInapp; nothing is charged on any failure path.
 */
using Clan;
using System;

public class CreatClan : ClanRequestBehaviour<CreateClanRequest, CreateClanResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	/// <summary>
	/// Crystal fee, reset to 10 on each Request and raised by 10 when clan.avatarVip is 1, so a VIP
	/// avatar costs 20 and any other value costs 10.
	/// </summary>
	private int crystalCreat = 10;

	public void Request(ClanInfo clan, Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		CreateClanRequest createClanRequest = new CreateClanRequest();
		crystalCreat = 10;
		if (clan.avatarVip == 1)
		{
			crystalCreat += 10;
		}
		createClanRequest.clan = clan;
		createClanRequest.userId = GAMESTATE.user_id;
		createClanRequest.name = GAMESTATE.name;
		CreateClanRequest data = createClanRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(CreateClanResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 38);
				// result(true) fires before the gold and crystal deductions, so the callback still
				// sees the old balances.
				result(true);
				Singleton<GoldInapp>.Instance.UpdateGold(-100000, SpendGold.CreateClan);
				Singleton<GoldInapp>.Instance.UpdateCrystal(-crystalCreat, SpendCrystal.CreateClan);
			}
			else
			{
				string obj = Singleton<DungRequestBehaviour>.Instance.ConvertClanSttToString((ClanStt)data.status);
				result(false);
				resultString(obj);
			}
		}
		else
		{
			result(false);
			resultString("Error");
		}
	}
}
