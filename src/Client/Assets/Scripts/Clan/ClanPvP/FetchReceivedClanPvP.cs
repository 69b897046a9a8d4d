/*
 * Fetches the first page (skip 0, limit 10) of clan PvP requests received by the current user and
 * hands the record list to result. Failures reach only resultString: OnError, nonzero statuses and
 * null responses never call result.
 */
using Clan;
using JsonFx.Json;
using System;
using System.Collections.Generic;

public class FetchReceivedClanPvP : ClanRequestBehaviour<FetchReceivedClanPvPRequest, FetchReceivedClanPvPResponse>
{
	private Action<List<ClanPvPReq>> result;

	private Action<string> resultString;

	public void Request(Action<List<ClanPvPReq>> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		FetchReceivedClanPvPRequest fetchReceivedClanPvPRequest = new FetchReceivedClanPvPRequest();
		fetchReceivedClanPvPRequest.userId = GAMESTATE.user_id;
		fetchReceivedClanPvPRequest.skip = 0;
		fetchReceivedClanPvPRequest.limit = 10;
		FetchReceivedClanPvPRequest data = fetchReceivedClanPvPRequest;
		PostRequest(data);
	}

	/// <summary>
	/// Only resultString is called here, and base.OnError is not.
	/// </summary>
	public override void OnError(string error)
	{
		resultString(error);
	}

	public override void Process(FetchReceivedClanPvPResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				// data.records is passed on as received, with no null check.
				result(data.records);
			}
			else
			{
				string obj = Singleton<DungRequestBehaviour>.Instance.ConvertClanSttToString((ClanStt)data.status);
				resultString(obj);
			}
		}
		else
		{
			resultString("Error");
		}
	}
}
