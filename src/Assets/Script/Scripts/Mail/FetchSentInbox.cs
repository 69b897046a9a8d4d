/*
 * Retrieves mail the current user has sent, capped at 50 records from offset 0. With status 0 the
 * record list goes to the delegate. A nonzero status becomes text via the clan status converter, a
 * null response reports "Error", and transport error strings are passed straight to the string
 * callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Clan;

public class FetchSentInbox : ClanRequestBehaviour<FetchSentInboxRequest, FetchSentInboxResponse>
{
	Action<string> resultString;
	public DelegateSendInbox result;
	
	public void Request(DelegateSendInbox result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		var request = new FetchSentInboxRequest();
		request.limit = 50;
		request.skip = 0;
		request.userId = GAMESTATE.user_id;
		
		PostRequest(request, 5, 1);
	}
	
	public override void OnError(string error)
	{
		resultString(error);
	}
	
	public override void Process(FetchSentInboxResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				result(data.records);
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
	public delegate void DelegateSendInbox(List<Inbox> ListInbox);
}
