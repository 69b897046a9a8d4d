using Clan;
using JsonFx.Json;
using System;
using System.Collections.Generic;

/// <summary>
/// Fetches a batch of 10 random clans, sending the given gold and level with the user id. On status
/// 0 the clan list goes to resultClan before result(true); every failure reports false and a
/// message without calling resultClan.
/// </summary>
public class FetchRandomClan : ClanRequestBehaviour<FetchRandomClanRequest, FetchRandomClanResponse>
{
	public delegate void DelegateResultClan(List<ClanInfo> clanInfo);

	private Action<bool> result;

	private Action<string> resultString;

	public DelegateResultClan resultClan;

	public void Request(int gold, int level, Action<bool> result, Action<string> resultString, DelegateResultClan resultClan)
	{
		this.result = result;
		this.resultString = resultString;
		this.resultClan = resultClan;
		FetchRandomClanRequest fetchRandomClanRequest = new FetchRandomClanRequest();
		fetchRandomClanRequest.gold = gold;
		fetchRandomClanRequest.userId = GAMESTATE.user_id;
		fetchRandomClanRequest.level = level;
		// The batch size is fixed at 10 here and is not a parameter of Request.
		fetchRandomClanRequest.size = 10;
		FetchRandomClanRequest data = fetchRandomClanRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(FetchRandomClanResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				// The list handler runs first, so by the time result(true) fires, the caller has
				// the clans.
				resultClan(data.clans);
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
