/*
 * Leaderboard push request carrying one user score. Both constructors tag it PUSH_LEADERBOARD, and
 * the parameterless one leaves score null.
 */
namespace BallClient
{
	public class PushLeaderboardRequest : BallRequest
    {


        public PushLeaderboardRequest() : base(BallRequestType.PUSH_LEADERBOARD)
        {

        }

        public PushLeaderboardRequest(UserScore score) : base(BallRequestType.PUSH_LEADERBOARD)
        {
            this.score = score;
        }

        public UserScore score { get; set; }

    }
}
