/*
 * Spends clan gold for the current user: Request stores the callbacks and the price and posts the
 * request, then Process or OnError reports the outcome. Only after the server returns status 0 is
 * the stored price taken off GAMESTATE.memberInfo.gold, so the local value changes only when the
 * server accepts.
 */
using Clan;
using JsonFx.Json;
using System;

public class ConsumeClanGold : ClanRequestBehaviour<ConsumeClanGoldRequest, ConsumeClanGoldResponse>
{
	private Action<bool> result;

	private Action<string> resultString;

	/// <summary>
	/// Price kept from Request so Process can deduct the same amount; a second Request before the
	/// first response arrives replaces it.
	/// </summary>
	private int comsumeMyClanGold;

	public void Request(int price, Action<bool> result, Action<string> resultString)
	{
		this.result = result;
		this.resultString = resultString;
		comsumeMyClanGold = price;
		ConsumeClanGoldRequest consumeClanGoldRequest = new ConsumeClanGoldRequest();
		consumeClanGoldRequest.price = price;
		consumeClanGoldRequest.userId = GAMESTATE.user_id;
		ConsumeClanGoldRequest data = consumeClanGoldRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
		base.OnError(error);
		resultString(error);
		result(false);
	}

	public override void Process(ConsumeClanGoldResponse data)
	{
		if (data != null)
		{
			// Status 0 takes the success path; any other code is turned into a message by
			// DungRequestBehaviour's converter.
			if (data.status == 0)
			{
				GAMESTATE.memberInfo.gold -= comsumeMyClanGold;
				result(true);
			}
			else
			{
				string obj = Singleton<DungRequestBehaviour>.Instance.ConvertClanSttToString((ClanStt)data.status);
				result(false);
				resultString(obj);
			}
		}
		else
		{
			// A null response reports false with the fixed text "Error".
			result(false);
			resultString("Error");
		}
	}
}
