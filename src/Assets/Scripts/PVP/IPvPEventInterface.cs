/// <summary>
/// All event handle from Photon to PvPManager 
/// </summary>
public interface IPvPEventInterface
{
    void OnOpponentLoadGameCompleted();
    /// <summary>
    /// Unlike the other handlers here, this one also receives a PhotonPlayer alongside the
    /// PvPPlayerData.
    /// </summary>
    void OnOpponentWin(PhotonPlayer player, PvPPlayerData winPlayerData);
    void OnOpponentDeath(PvPPlayerData deathPlayer);
    void OnOpponentDataChange(DataIn dataIn);
    void OnReplayRequestEvent(PvPPlayerData replayPlayer);
    void OnStartCountDown(PvPPlayerData triggerPlayer);
    void OnStopCountDown();
    /// <summary>
    /// Winners and losers arrive as two arrays, so each side may hold several players.
    /// </summary>
    void OnSyncEndgameWithWinPlayerData(PvPPlayerData[] winPlayers, PvPPlayerData[] losePlayers);
}
