/*
 * Request kinds for the leaderboard client: pushing to the leaderboard or reading it.
 */
namespace BallClient
{
    public enum BallRequestType
    {
        PUSH_LEADERBOARD,
        READ_LEADERBOARD
    }
}
