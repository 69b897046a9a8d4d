/*
 * Posts one ClanPvPHistory record to the server with no callbacks and no user id; errors and
 * nonzero statuses are dropped without effect.
 */
using Clan;

public class StoreClanPvPHistory : ClanRequestBehaviour<StoreClanPvPHistoryRequest, StoreClanPvPHistoryResponse>
{
	public void Request(ClanPvPHistory data)
	{
		StoreClanPvPHistoryRequest storeClanPvPHistoryRequest = new StoreClanPvPHistoryRequest();
		storeClanPvPHistoryRequest.data = data;
		PostRequest(storeClanPvPHistoryRequest);
	}

	public override void OnError(string error)
	{
	}

	public override void Process(StoreClanPvPHistoryResponse data)
	{
		if (data != null)
		{
			if (data.status == 0)
			{
				return;
			}
		}
	}
}
