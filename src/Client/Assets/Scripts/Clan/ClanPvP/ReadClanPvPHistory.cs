/*
 * Reads the first ten history entries of the current clan PvP match for the user's clan.
 * GAMESTATE.clanPvPMatch and GAMESTATE.clanInfo, which ReadClanInfor fills on status 0, must be
 * set before Request, since their ids are read without null checks.
 */
using Clan;
using JsonFx.Json;
using System;
using System.Collections.Generic;

public class ReadClanPvPHistory : ClanRequestBehaviour<ReadClanPvPHistoryRequest, ReadClanPvPHistoryResponse>
{
	private Action<List<ClanPvPHistory>> result;

	private Action<string> resultString;

	public void Request(Action<List<ClanPvPHistory>> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		ReadClanPvPHistoryRequest readClanPvPHistoryRequest = new ReadClanPvPHistoryRequest();
		// The request is keyed by match id and clan id; no user id is sent.
		readClanPvPHistoryRequest.matchId = GAMESTATE.clanPvPMatch.matchId;
		readClanPvPHistoryRequest.skip = 0;
		readClanPvPHistoryRequest.limit = 10;
		readClanPvPHistoryRequest.clanId = GAMESTATE.clanInfo.clanId;
		ReadClanPvPHistoryRequest data = readClanPvPHistoryRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		resultString(error);
	}

	public override void Process(ReadClanPvPHistoryResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				// On status 0 the history list goes to result; other outcomes reach only
				// resultString.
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
