/*
 * Contributes clan points from the given supply for the current user. After the server returns
 * status 0, the point count is added to the achievement clan point total, the achievement manager
 * is refreshed and daily quest progress is advanced, and only then does result(true) fire.
 */
using Clan;
using JsonFx.Json;
using System;

public class ContributeClanPoint : ClanRequestBehaviour<ContributeClanPointRequest, ContributeClanPointResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	/// <summary>
	/// pointDaily and pointAchivement both hold the amount from Request until Process reads them.
	/// </summary>
	private int pointDaily;

	private int pointAchivement;

	public void Request(ClanPointSupply supply, int point, Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		ContributeClanPointRequest contributeClanPointRequest = new ContributeClanPointRequest();
		contributeClanPointRequest.userId = GAMESTATE.user_id;
		contributeClanPointRequest.point = point;
		contributeClanPointRequest.supply = supply;
		pointDaily = point;
		pointAchivement = point;
		ContributeClanPointRequest data = contributeClanPointRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(ContributeClanPointResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				AchivermentManager.getClanPoint += pointAchivement;
				Singleton<AchivermentManager>.Instance.UpdateData();
				// With point 50, getClanPoint grows by 50 and the daily quest update receives 50,
				// BOSS and 13.
				DailyQuestManager.UpdateData(pointDaily, TypeDailyQuest.BOSS, 13);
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
