/*
 * Asks the server to remove the member with id kichUserId from the current user's clan. Success
 * only calls result(true); no local member list is changed.
 */
using Clan;
using System;

public class KichMember : ClanRequestBehaviour<KickMemberRequest, KickMemberResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	public void Request(string kichUserId, Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		KickMemberRequest kickMemberRequest = new KickMemberRequest();
		kickMemberRequest.userId = GAMESTATE.user_id;
		kickMemberRequest.kickUserId = kichUserId;
		KickMemberRequest data = kickMemberRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(KickMemberResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				result(true);
			}
			else
			{
				// The status code is converted to text, and result(false) runs before resultString
				// receives it.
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
