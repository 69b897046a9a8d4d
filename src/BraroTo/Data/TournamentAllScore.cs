namespace BraroTo.Data
{
    public class TournamentAllScore
    {
        public TournamentAllScore() { }
    }
}
