/*
 * Reads the current user's clan PvP info and, on status 0, stores data.remain in
 * GAMESTATE.turnPlayClanPvP. The request body holds only the user id.
 */
using Clan;
using JsonFx.Json;
using System;

public class ReadClanPvPInfor : ClanRequestBehaviour<ReadClanPvPInfoRequest, ReadClanPvPInfoResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	public void Request(string matchId, Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		ReadClanPvPInfoRequest readClanPvPInfoRequest = new ReadClanPvPInfoRequest();
		readClanPvPInfoRequest.userId = GAMESTATE.user_id;
		ReadClanPvPInfoRequest data = readClanPvPInfoRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		resultString(error);
	}

	public override void Process(ReadClanPvPInfoResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				// result(true) runs before turnPlayClanPvP is written, so a callback reading that
				// value still sees the previous count.
				result(true);
				GAMESTATE.turnPlayClanPvP = data.remain;
			}
			else
			{
				string obj = Singleton<DungRequestBehaviour>.Instance.ConvertClanSttToString((ClanStt)data.status);
				// Nonzero statuses and null responses report only through resultString.
				resultString(obj);
			}
		}
		else
		{
			resultString("Error");
		}
	}
}
