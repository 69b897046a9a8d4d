/// <summary>
/// All event from PvPRoom to UI, all must run in main thread
/// </summary>
public interface IRoomCallback
{
    PvPPlayerData InitLocalPlayerData();
    /// <summary>
    /// Level data is passed around as a string. OnReceivedSyncLevelDataEvent receives it as
    /// jsonLevelData, so whatever this returns should be in that same form.
    /// </summary>
    string CreateLevelData();
    void OnGameFlowEvent(PvPGameFlowEvent eventType);
    void OnReceivedSyncLevelDataEvent(string jsonLevelData);
    void OnSubOrAddBetEvent(int betAmount, BetType betType);
    void OnSomePlayerDataChangeEvent(PvPPlayerData[] listPlayerDatas, DataIn dataPlace);
    void OnDelayCountdownTick(int remainSeconds);
    void OnLastReplayPlayerQuit(int countDownSeconds);
    void OnPublishRoomToFindOtherPlayer();
    void ShowRandomShip();
}
