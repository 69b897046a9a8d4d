/*
 * Sends a clan PvP challenge from the current user to the clan with id opID. Success calls
 * result(true); every failure path, OnError included, calls both result(false) and resultString.
 * OnError here does not call base.OnError.
 */
using Clan;
using JsonFx.Json;
using System;

public class SendClanPvP : ClanRequestBehaviour<SendClanPvPRequest, SendClanPvPResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	public void Request(int opID, Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		SendClanPvPRequest sendClanPvPRequest = new SendClanPvPRequest();
		sendClanPvPRequest.userId = GAMESTATE.user_id;
		sendClanPvPRequest.opClanId = opID;
		SendClanPvPRequest data = sendClanPvPRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		resultString(error);
		result(false);
	}

	public override void Process(SendClanPvPResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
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
