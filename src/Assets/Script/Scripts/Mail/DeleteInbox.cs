/*
 * Deletes one mail for the current user and reports through two callbacks: true on status 0,
 * otherwise readable text from the clan status converter, or "Error" when the response is null.
 */
using System;
using UnityEngine;
using Clan;

public class DeleteInbox : ClanRequestBehaviour<DeleteInboxRequest,DeleteInboxResponse> 
{
	Action<bool> result;
	Action<string> resultString;
	
	/// <summary>
	/// Each call replaces both stored callbacks.
	/// </summary>
	public void Request(string idIB, Action<bool> result,Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		var request = new DeleteInboxRequest();
		request.ibId = idIB;
		request.userId = GAMESTATE.user_id;

		PostRequest(request, 5, 1);
	}

	public override void OnError(string error)
	{
		resultString(error);
	}
	
	public override void Process(DeleteInboxResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				result(true);
			}
			else
			{
				string stt=Singleton<DungRequestBehaviour>.Instance.ConvertClanSttToString((ClanStt)data.status);
				resultString(stt);
			}
		}
		else
		{
			resultString("Error");
		}
	}
}
