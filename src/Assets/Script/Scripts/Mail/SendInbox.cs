/*
 * Posts an Inbox record as given, without setting a user id here, and reports true on status 0. A
 * nonzero status is converted to text, a null response yields "Error", and transport errors pass
 * through to the string callback unchanged.
 */
using System;
using UnityEngine;
using Clan;

public class SendInbox : ClanRequestBehaviour<SendInboxRequest, SendInboxResponse>
{
	Action<bool> result;
	Action<string> resultString;

	public void Request(Inbox data, Action<bool> result,Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		var request = new SendInboxRequest();
        request.data = data;

        PostRequest(request, 5, 1);
	}

	public override void OnError(string error)
	{
		resultString(error);
	}
	
	public override void Process(SendInboxResponse data)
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
