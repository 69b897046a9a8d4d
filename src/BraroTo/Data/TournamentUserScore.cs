/*
 * Data record of a user's tournament result: id, nickname, the wave reached, and maTime as a
 * string.
 */
namespace BraroTo.Data
{
    public class TournamentUserScore
    {
        public TournamentUserScore() { }

        public string id { get; set; }
        public string nickname { get; set; }
        public int wave { get; set; }
        public string maTime { get; set; }
    }
}
