namespace BraroTo.Data
{
    public class TournamentUserScore
    {
        public TournamentUserScore() { }
    }
}
