/*
 * Loads the current user's clan state into GAMESTATE and, when a clan is present, caches its name,
 * ids and avatars in PlayerPrefs. Status 0 fills member, clan, leader, rank, expand cost and PvP
 * match. Status 101 resets clanInfo and memberInfo to new empty objects and still reports true, so
 * callers get success when the user has no clan. Other statuses and errors report false with a
 * message.
 */
using Clan;
using JsonFx.Json;
using System;
using UnityEngine;

public class ReadClanInfor : ClanRequestBehaviour<ReadClanInfoRequest, ReadClanInfoResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	public void Request(Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		ReadClanInfoRequest readClanInfoRequest = new ReadClanInfoRequest();
		readClanInfoRequest.userId = GAMESTATE.user_id;
		ReadClanInfoRequest data = readClanInfoRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		result(false);
		resultString(error);
	}

	public override void Process(ReadClanInfoResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				Debug.Log((object)"2321321 Join Clan");
				GAMESTATE.memberInfo = data.member;
				GAMESTATE.clanInfo = data.clan;
				GAMESTATE.idLeader = data.leaderUserId;
				GAMESTATE.nameLeader = data.leaderName;
				GAMESTATE.rankClan = data.clanRank;
				GAMESTATE.expandCost = data.expandCost;
				GAMESTATE.clanPvPMatch = data.clanPvPMatch;
				// data.clan can be null even with status 0; in that case no PlayerPrefs are
				// written and earlier cached values stay.
				if (data != null && data.clan != null)
				{
					PlayerPrefs.SetString("ClanName", data.clan.name);
					// "clanId" holds the padded string form, while "IdClan" holds the raw integer.
					PlayerPrefs.SetString("clanId", ConvertClanId(data.clan.clanId));
					PlayerPrefs.SetInt("IdClan", data.clan.clanId);
					PlayerPrefs.SetInt("ClanAvatar", data.clan.avatar);
					PlayerPrefs.SetInt("ClanAvatarVip", data.clan.avatarVip);
				}
				result(true);
			}
			else if (data.status == 101)
			{
				// Status 101 takes the no-clan path, and both objects are replaced rather than set
				// to null.
				Debug.Log((object)"2321321 Not Join Clan");
				GAMESTATE.clanInfo = new ClanInfo();
				GAMESTATE.memberInfo = new MemberInfo();
				result(true);
			}
			else
			{
				result(false);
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

	/// <summary>
	/// Pads the decimal id on the right with "Y" to ten characters, so 1234 gives "1234YYYYYY". An
	/// id with ten or more characters comes back unchanged because the loop count is zero or
	/// negative.
	/// </summary>
	public string ConvertClanId(int clanId)
	{
		string text = clanId.ToString();
		int num = 10 - text.Length;
		string text2 = text;
		for (int i = 0; i < num; i++)
		{
			text2 += "Y";
		}
		return text2;
	}
}
