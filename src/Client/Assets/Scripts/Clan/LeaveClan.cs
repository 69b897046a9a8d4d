/*
 * Asks the server to remove the current user from their clan. Success only calls result(true), and
 * GAMESTATE.clanInfo and memberInfo are not cleared here.
 */
using Clan;
using System;

public class LeaveClan : ClanRequestBehaviour<LeaveClanRequest, LeaveClanResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	public void Request(Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		LeaveClanRequest leaveClanRequest = new LeaveClanRequest();
		leaveClanRequest.userId = GAMESTATE.user_id;
		LeaveClanRequest data = leaveClanRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(LeaveClanResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				result(true);
			}
			else
			{
				// A nonzero status becomes a message, passed after result(false).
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
