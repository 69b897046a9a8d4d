/*
 * Asks the server for the current user's unread mail counts and hands both numbers, normal then
 * global, to the stored callback; a null response or nonzero status never reaches it.
 */
using UnityEngine;
using Clan;

public class CountUnreadInbox : ClanRequestBehaviour<CountUnreadInboxRequest, CountUnreadInboxResponse> {
	public DelegateSendInbox result;

	public void Request(DelegateSendInbox result)
	{
		this.result = result;
		var request = new CountUnreadInboxRequest();
		request.userId = GAMESTATE.user_id;

		PostRequest(request, 5, 1);
	}

	public override void OnError(string error)
	{

	}

	public override void Process(CountUnreadInboxResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				result(data.unreadInbox, data.unreadGlobal);
			}
		}
	}
	public delegate void DelegateSendInbox(int normalIB, int systemIB);
}
