/*
 * Withdraws a clan PvP request the user sent, identified by reqId, and reports the result through
 * two callbacks stored by Request. Status 0 reports success with no state change; any other status
 * is converted to text through ConvertClanSttToString, and a null response reports "Error".
 */
using Clan;
using System;

public class CancelSentClanPvP : ClanRequestBehaviour<CancelSentClanPvPRequest, CancelSentClanPvPResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	public void Request(string reqId, Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		CancelSentClanPvPRequest data = new CancelSentClanPvPRequest();
		data.userId = GAMESTATE.user_id;
		data.reqId = reqId;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(CancelSentClanPvPResponse data)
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
