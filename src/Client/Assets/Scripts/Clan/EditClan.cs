/*
 * Sends the edited ClanInfo with the user's id and name to the server. GAMESTATE.clanInfo is not
 * updated on success, so the shown clan details stay as they were until clan info is read again.
 */
using Clan;
using System;
using UnityEngine;

public class EditClan : ClanRequestBehaviour<EditClanRequest, EditClanResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	public void Request(ClanInfo clan, Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		EditClanRequest editClanRequest = new EditClanRequest();
		editClanRequest.clan = clan;
		Debug.Log((object)("kkkkk Edit Clan" + clan.joinFee));
		editClanRequest.name = GAMESTATE.name;
		editClanRequest.userId = GAMESTATE.user_id;
		EditClanRequest data = editClanRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(EditClanResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				result(true);
			}
			else
			{
				// Any nonzero status reports false first, then the converted message.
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
