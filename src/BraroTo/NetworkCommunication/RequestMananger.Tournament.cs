namespace BraroTo
{
    public partial class RequestMananger
    {
        public ReadTournamentConfigBehaviour ReadTournamentConfig { get { return Get<ReadTournamentConfigBehaviour>(); } }
        public ReadTournamentDetailBehaviour ReadTournamentDetail { get { return Get<ReadTournamentDetailBehaviour>(); } }
        public ReadTopAllTournamentBehaviour ReadTopAllTournament { get { return Get<ReadTopAllTournamentBehaviour>(); } }
        public UpdateTopAllTournamentBehaviour UpdateTopAllTournament { get { return Get<UpdateTopAllTournamentBehaviour>(); } }
        public PlayTournamentBehaviour PlayTournament { get { return Get<PlayTournamentBehaviour>(); } }
        public UpdateTopTournamentBehaviour UpdateTopTournament { get { return Get<UpdateTopTournamentBehaviour>(); } }
    }
}
