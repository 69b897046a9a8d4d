using Clan;
using JsonFx.Json;
using System;
using UnityEngine;

/// <summary>
/// Reads a given clan's full info on behalf of a user id passed in by the caller rather than taken
/// from GAMESTATE. result gets the whole response only when status is 0 and both clan and members
/// are non-null; every other case, errors included, calls errorResult(false).
/// </summary>
public class ReadFullClanInfor : ClanRequestBehaviour<ReadFullClanInfoRequest, ReadFullClanInfoResponse>
{
	public delegate void DelegateReadFullClan(ReadFullClanInfoResponse data);

	private DelegateReadFullClan result;

	private Action<bool> errorResult;

	public void Request(string userId, int clanId, DelegateReadFullClan result, Action<bool> errorResult)
	{
		this.result = result;
		this.errorResult = errorResult;
		ReadFullClanInfoRequest readFullClanInfoRequest = new ReadFullClanInfoRequest();
		readFullClanInfoRequest.userId = userId;
		readFullClanInfoRequest.clanId = clanId;
		ReadFullClanInfoRequest data = readFullClanInfoRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		errorResult(false);
		base.OnError(error);
	}

	public override void Process(ReadFullClanInfoResponse data)
	{
		if (data != null)
		{
			// Logs the status of any non-null response before the success check.
			Debug.Log((object)data.status);
		}
		if (data != null && data.status == 0 && data.clan != null && data.members != null)
		{
			result(data);
		}
		else
		{
			errorResult(false);
		}
	}
}
