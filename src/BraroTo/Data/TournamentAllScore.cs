/*
 * Data record of one user's tournament score entry: ids, nickname, country code and an integer
 * score.
 */
namespace BraroTo.Data
{
    public class TournamentAllScore
    {
        public TournamentAllScore() { }

        public string id { get; set; }
        public string userId { get; set; }
        public string nickname { get; set; }
        public string countryCode { get; set; }
        public int score { get; set; }
    }
}
