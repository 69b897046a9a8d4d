/*
 * Asks the server to expand the current user's clan, sending only the user id, and reports through
 * result and resultString. Nothing in GAMESTATE is updated on success.
 */
using Clan;
using System;

public class ExpandClan : ClanRequestBehaviour<ExpandClanSizeRequest, ExpandClanSizeResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	public void Request(Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		ExpandClanSizeRequest expandClanSizeRequest = new ExpandClanSizeRequest();
		expandClanSizeRequest.userId = GAMESTATE.user_id;
		ExpandClanSizeRequest data = expandClanSizeRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		// Here the callbacks run before base.OnError rather than after it.
		resultString(error);
		result(false);
		base.OnError(error);
	}

	public override void Process(ExpandClanSizeResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				result(true);
			}
			else
			{
				// A nonzero status becomes a readable message, which is passed to resultString
				// after result(false).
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
