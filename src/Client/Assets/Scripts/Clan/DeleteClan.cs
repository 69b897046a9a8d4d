/*
 * Asks the server to delete the current user's clan and reports through result and resultString.
 * GAMESTATE is left untouched on success.
 */
using Clan;
using System;

public class DeleteClan : ClanRequestBehaviour<DeleteClanRequest, DeleteClanResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	public void Request(Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		DeleteClanRequest deleteClanRequest = new DeleteClanRequest();
		deleteClanRequest.userId = GAMESTATE.user_id;
		DeleteClanRequest data = deleteClanRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(DeleteClanResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				result(true);
			}
			else
			{
				// A nonzero status becomes a message via DungRequestBehaviour, sent after
				// result(false).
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
