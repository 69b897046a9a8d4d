/*
 * Leaderboard read request tagged READ_LEADERBOARD, carrying an id and a size;
 * ReadLeaderboardBehaviour sets the size to 50.
 */
using GameDevWare.Serialization;

namespace BallClient
{
    public class ReadLeaderboardRequest : BallRequest
    {

        public ReadLeaderboardRequest() : base ( BallRequestType.READ_LEADERBOARD)
        {

        }

        public string id { get; set; }
        public int size { get; set; }
    }
}
