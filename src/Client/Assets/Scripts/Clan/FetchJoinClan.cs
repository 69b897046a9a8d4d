using Clan;
using JsonFx.Json;
using System;
using System.Collections.Generic;

/// <summary>
/// Fetches up to 50 join requests (skip 0) for the current user. On status 0 the records go to
/// resultJoinCLanReqs first and result(true) second, so a result handler runs after the list
/// handler. Failures report false and a message but never call the list handler.
/// </summary>
public class FetchJoinClan : ClanRequestBehaviour<FetchJoinClanRequest, FetchJoinClanResponse>
{
	public delegate void DelegateReqJoinClan(List<JoinClanReq> joinClanReqs);

	private Action<bool> result;

	private Action<string> resultString;

	/// <summary>
	/// This delegate field is public, unlike the two callbacks, and each Request overwrites it.
	/// </summary>
	public DelegateReqJoinClan resultJoinCLanReqs;

	public void Request(Action<bool> result, Action<string> resultString, DelegateReqJoinClan resultJoinCLanReqs)
	{
		this.result = result;
		this.resultString = resultString;
		this.resultJoinCLanReqs = resultJoinCLanReqs;
		FetchJoinClanRequest fetchJoinClanRequest = new FetchJoinClanRequest();
		fetchJoinClanRequest.skip = 0;
		fetchJoinClanRequest.limit = 50;
		fetchJoinClanRequest.userId = GAMESTATE.user_id;
		FetchJoinClanRequest data = fetchJoinClanRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(FetchJoinClanResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				// data.records is passed on without a null check.
				resultJoinCLanReqs(data.records);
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
