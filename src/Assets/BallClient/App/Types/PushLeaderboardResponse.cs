/*
 * Push reply with no fields of its own; only the inherited status is read.
 */
namespace BallClient
{
	public class PushLeaderboardResponse : BallResponse
    {
	}
}
