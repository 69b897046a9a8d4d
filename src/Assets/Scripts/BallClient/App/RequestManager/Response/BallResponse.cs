
/*
 * Response base carrying a status code, plus the score record used by the leaderboard messages.
 */
namespace BallClient
{
    public class BallResponse 
    {
        public int status { get; set; }
    }

    public class UserScore
    {
        public string id { get; set; }
        public string name { get; set; }
        public int level { get; set; }
        public int point { get; set; }
    }
}
