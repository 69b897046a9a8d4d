namespace BraroTo.Data
{
    public class TournamentReward
    {
        public TournamentReward() { }
    }
}
