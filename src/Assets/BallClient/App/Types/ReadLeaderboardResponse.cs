/*
 * Leaderboard read reply: score records and a rank string alongside the inherited status.
 */
using System.Collections.Generic;

namespace BallClient
{
    public class ReadLeaderboardResponse : BallResponse
    {
        public List<UserScore> records { get; set; }
        public string rank { get; set; }
    }
}
