/*
 * Marks one mail as read on the server for the current user. Status 0 calls the bool callback with
 * true. A nonzero status is turned into text by the clan status converter, and a null response or
 * transport error goes to the string callback.
 */
using System;
using UnityEngine;
using Clan;

public class ReadInbox : ClanRequestBehaviour<ReadInboxRequest,ReadInboxResponse> 
{
	Action<bool> result;
	Action<string> resultString;
	
	public void Request(string ibID, Action<bool> result,Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		var request = new ReadInboxRequest();
		request.ibId = ibID;
		request.userId = GAMESTATE.user_id;
		
		PostRequest(request, 5, 1);
	}
	
	public override void OnError(string error)
	{
		resultString(error);
	}
	
	public override void Process(ReadInboxResponse data)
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
