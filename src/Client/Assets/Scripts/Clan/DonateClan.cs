/*
 * Donates the given gold to the current user's clan. On status 0 GAMESTATE.clanInfo is replaced
 * with the clan returned by the server, the achievement counters gain 100 clan points and one
 * donation whatever the gold amount, and a social daily quest advances before result(true). The
 * player's own gold is not changed here.
 */
using Clan;
using System;

public class DonateClan : ClanRequestBehaviour<DonateClanRequest, DonateClanResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	public void Request(int gold, Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		DonateClanRequest donateClanRequest = new DonateClanRequest();
		donateClanRequest.userId = GAMESTATE.user_id;
		donateClanRequest.gold = gold;
		DonateClanRequest data = donateClanRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(DonateClanResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				GAMESTATE.clanInfo = data.clan;
				// The 100 clan points are fixed: a donation of 500 gold or 5000 gold adds the same
				// amount.
				AchivermentManager.getClanPoint += 100;
				AchivermentManager.donateToClan++;
				Singleton<AchivermentManager>.Instance.UpdateData();
				DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, 39);
				result(true);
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
