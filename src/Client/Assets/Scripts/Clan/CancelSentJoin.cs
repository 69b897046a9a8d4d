/*
 * Asks the clan server to cancel a join request the current user sent, identified by reqId. The
 * stored callback gets true only for status 0. A failed status is logged as clan status text
 * before false is reported, and errors report false.
 */
using Clan;
using System;
using UnityEngine;

public class CancelSentJoin : ClanRequestBehaviour<CancelSentJoinClanRequest, CancelSentJoinClanResponse>
{
	private Action<bool> result;

	public void Request(string reqId, Action<bool> result)
	{
		this.result = result;
		CancelSentJoinClanRequest data = new CancelSentJoinClanRequest();
		data.userId = GAMESTATE.user_id;
		data.reqId = reqId;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
	}

	public override void Process(CancelSentJoinClanResponse data)
	{
		if (data != null && data.status == 0)
		{
			result(true);
		}
		else
		{
			if (data != null)
			{
				Debug.Log("CancelSentJoin " + Singleton<DungRequestBehaviour>.Instance.ConvertClanSttToString((ClanStt)data.status));
			}
			result(false);
		}
	}
}
