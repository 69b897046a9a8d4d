/*
 * Answers a clan PvP request by id, accepting or refusing it, and reports the outcome through two
 * stored callbacks. On status 0 with accept set, the returned match and remaining turn count are
 * copied into GAMESTATE before success is reported. Other statuses become text through
 * ConvertClanSttToString, and a null response reports "Error".
 */
using Clan;
using System;

public class ApproveClanPvP : ClanRequestBehaviour<ApproveClanPvPRequest, ApproveClanPvPResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	/// <summary>
	/// Kept so Process, which runs after the reply, knows whether the game state should be updated.
	/// </summary>
	private bool accept;

	public void Request(bool accept, string reqId, Action<bool> result, Action<string> resultString)
	{
		this.accept = accept;
		this.result = result;
		this.resultString = resultString;
		ApproveClanPvPRequest data = new ApproveClanPvPRequest();
		data.userId = GAMESTATE.user_id;
		data.reqId = reqId;
		data.accept = accept;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(ApproveClanPvPResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				if (accept)
				{
					// A null match leaves the previously stored match in place, while the turn
					// count is always overwritten on an accepted answer.
					if (data.match != null)
					{
						GAMESTATE.clanPvPMatch = data.match;
					}
					GAMESTATE.turnPlayClanPvP = data.remain;
				}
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
