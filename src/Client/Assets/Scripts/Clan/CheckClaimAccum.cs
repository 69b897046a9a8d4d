/*
 * Asks the clan server about the current user's accumulated clan award, stamping the request with
 * the current UTC time in milliseconds. The callback gets data.claimed on status 0, and -1 on
 * error, null data or failure, so -1 means no answer was obtained.
 */
using Clan;
using System;

public class CheckClaimAccum : ClanRequestBehaviour<CheckClaimAccumClanAwardRequest, CheckClaimAccumClanAwardResponse>
{
	private Action<int> result;

	public void Request(Action<int> result)
	{
		this.result = result;
		CheckClaimAccumClanAwardRequest data = new CheckClaimAccumClanAwardRequest();
		data.userId = GAMESTATE.user_id;
		data.timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(-1);
	}

	public override void Process(CheckClaimAccumClanAwardResponse data)
	{
		if (data != null && data.status == 0)
		{
			result(data.claimed);
		}
		else
		{
			result(-1);
		}
	}
}
