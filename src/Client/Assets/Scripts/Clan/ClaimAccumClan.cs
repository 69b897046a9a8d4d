/*
 * Sends a claim for the accumulated clan award and reports the outcome through two callbacks that
 * Request stores and OnError or Process later invokes. The request carries the user id, the
 * current Unix time in milliseconds and the member's point, or 0 when no member info is loaded.
 * Status 0 reports success; any other status is turned into text through ConvertClanSttToString,
 * and a null response reports "Error".
 */
using Clan;
using System;

public class ClaimAccumClan : ClanRequestBehaviour<ClaimAccumClanAwardRequest, ClaimAccumClanAwardResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	public void Request(Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		ClaimAccumClanAwardRequest data = new ClaimAccumClanAwardRequest();
		data.userId = GAMESTATE.user_id;
		data.timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		data.userPoint = GAMESTATE.memberInfo != null ? GAMESTATE.memberInfo.point : 0;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(ClaimAccumClanAwardResponse data)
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
