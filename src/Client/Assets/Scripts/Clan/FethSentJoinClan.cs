using Clan;
using JsonFx.Json;
using System;
using System.Collections.Generic;

/// <summary>
/// Fetches the first 10 join requests (skip 0) that the current user has sent. On status 0 the
/// records go to resultFethSentJoinClan and then result(true) is called; failures report false and
/// a message and skip the list handler.
/// </summary>
public class FethSentJoinClan : ClanRequestBehaviour<FetchSentJoinClanRequest, FetchSentJoinClanResponse>
{
	public delegate void DelegateResultFethSentJoinClan(List<JoinClanReq> clanInfo);

	private Action<bool> result;

	private Action<string> resultString;

	/// <summary>
	/// Public delegate field that each Request replaces with the handler passed in.
	/// </summary>
	public DelegateResultFethSentJoinClan resultFethSentJoinClan;

	public void Request(Action<bool> result, Action<string> resultString, DelegateResultFethSentJoinClan resultFethSentJoinClan)
	{
		this.result = result;
		this.resultString = resultString;
		this.resultFethSentJoinClan = resultFethSentJoinClan;
		FetchSentJoinClanRequest fetchSentJoinClanRequest = new FetchSentJoinClanRequest();
		fetchSentJoinClanRequest.userId = GAMESTATE.user_id;
		fetchSentJoinClanRequest.skip = 0;
		fetchSentJoinClanRequest.limit = 10;
		FetchSentJoinClanRequest data = fetchSentJoinClanRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		// The callbacks run before base.OnError in this class.
		result(false);
		resultString(error);
		base.OnError(error);
	}

	public override void Process(FetchSentJoinClanResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				// Records are passed on as received, with no null check.
				resultFethSentJoinClan(data.records);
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
