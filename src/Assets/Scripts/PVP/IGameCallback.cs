/*
 * Defines a contract in which InitLocalPlayerData supplies the local player's data, three bool
 * members compare two PvPPlayerData values, and the rest are void notifications.
 * System.Collections is imported for the non-generic ArrayList parameter.
 */
using System.Collections;

/// <summary>
/// All event handle from PvPManager to UI, all must run in main thread
/// </summary>
public interface IGameCallback
{
    PvPPlayerData InitLocalPlayerData();
    bool IsFirstHigherSecondResult(PvPPlayerData first, PvPPlayerData second);
    bool IsValidOpponentWinResult(PvPPlayerData winPlayer, PvPPlayerData localPlayer);
    void OnCountDownTickEvent(string remainTimeInSeconds);
    void OnCountDownEndMatchTickEvent(string remainTimeInSeconds);
    void OnCountDownEndingMatchTickEvent(string remainTimeInSeconds);
    void OnGameFlowEvent(PvPGameFlowEvent eventType);
    /// <summary>
    /// disconnectedPlayers defaults to null, so callers may omit it and implementers must accept
    /// null.
    /// </summary>
    void OnSomePlayerDataChangeEvent(PvPPlayerData[] listPlayerDatas, DataIn dataPlace, ArrayList disconnectedPlayers = null);
    void OnSubOrAddBetEvent(int betAmount, BetType betType);
    void OnChangeLeaderEvent(int positionIndex);
    bool IsLoseSoFarCompareWithLeader(PvPPlayerData localPlayer, PvPPlayerData leader);
    void ShowMsgWaitOptPlaying(bool active);
    void ShowMsgWaitWhileCountdownResult(bool active);
    void OnReplayDelayCountdownTick(int remainSeconds);
    void OnLastOptHasLeaveRoom();
    void OnReplayRequest(int count);
}
