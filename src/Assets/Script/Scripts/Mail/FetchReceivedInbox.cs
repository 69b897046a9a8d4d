/*
 * Loads the current user's received mail, asking for at most 50 records starting at offset 0.
 * Status 0 hands the records to the delegate. Any other status is converted to text through the
 * clan status converter, a null response yields "Error", and transport errors go to the string
 * callback as they arrived.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Clan;

public class FetchReceivedInbox : ClanRequestBehaviour<FetchReceivedInboxRequest, FetchReceivedInboxResponse>
{
	Action<string> resultString;
	public DelegateSendInbox result;

	public void Request(DelegateSendInbox result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		var request = new FetchReceivedInboxRequest();
		request.userId = GAMESTATE.user_id;
		request.limit = 50;
		request.skip = 0;

		PostRequest(request, 5, 1);
	}

	public override void OnError(string error)
	{
		resultString(error);
	}

	public override void Process(FetchReceivedInboxResponse data)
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
