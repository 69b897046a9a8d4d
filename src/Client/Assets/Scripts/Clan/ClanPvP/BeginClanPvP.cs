/*
 * Tells the server that the current user begins the clan PvP match with the given id. No callbacks
 * are taken, so errors and every response status end without effect.
 */
using Clan;

public class BeginClanPvP : ClanRequestBehaviour<BeginClanPvPMatchRequest, BeginClanPvPMatchResponse>
{
	public void Request(string matchId)
	{
		BeginClanPvPMatchRequest beginClanPvPMatchRequest = new BeginClanPvPMatchRequest();
		beginClanPvPMatchRequest.userId = GAMESTATE.user_id;
		beginClanPvPMatchRequest.matchId = matchId;
		BeginClanPvPMatchRequest data = beginClanPvPMatchRequest;
		PostRequest(data);
	}

	public override void OnError(string error)
	{
	}

	public override void Process(BeginClanPvPMatchResponse data)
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
