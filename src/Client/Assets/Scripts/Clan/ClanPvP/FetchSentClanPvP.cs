/*
 * Fetches the first page (skip 0, limit 10) of clan PvP requests sent by the current user and
 * passes the records to result. Every failure path, including OnError, calls only resultString.
 */
using Clan;
using JsonFx.Json;
using System;
using System.Collections.Generic;

public class FetchSentClanPvP : ClanRequestBehaviour<FetchSentClanPvPRequest, FetchSentClanPvPResponse>
{
	private Action<List<ClanPvPReq>> result;

	private Action<string> resultString;

	public void Request(Action<List<ClanPvPReq>> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		FetchSentClanPvPRequest fetchSentClanPvPRequest = new FetchSentClanPvPRequest();
		fetchSentClanPvPRequest.userId = GAMESTATE.user_id;
		fetchSentClanPvPRequest.skip = 0;
		fetchSentClanPvPRequest.limit = 10;
		FetchSentClanPvPRequest data = fetchSentClanPvPRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		resultString(error);
	}

	public override void Process(FetchSentClanPvPResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				// The record list goes to the caller as received; result is never called with
				// false.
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
