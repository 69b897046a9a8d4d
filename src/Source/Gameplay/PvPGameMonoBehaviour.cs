/*
 * Base behaviour that registers itself as the game callback of the scene's PvPGameFlowHandler
 * while it is enabled. It also supplies default PvP rules: the local player's data built from the
 * singleton handler's config, ranking results by wave and then by time, and a test for how far a
 * player trails the leader. OnEnable and OnDisable look the handler up with FindObjectOfType and
 * do nothing if the handler or its PVPSingleGameFlowHandler is missing. Every event method is an
 * empty virtual hook.
 */
using System.Collections;
using UnityEngine;

public class PvPGameMonoBehaviour : MonoBehaviour, IGameCallback
{
    public virtual void OnEnable()
    {
        PvPGameFlowHandler handler = FindObjectOfType<PvPGameFlowHandler>();
        if (handler != null && handler.PVPSingleGameFlowHandler != null)
        {
            handler.SetGameCallback(this);
        }
    }

    public virtual void OnDisable()
    {
        PvPGameFlowHandler handler = FindObjectOfType<PvPGameFlowHandler>();
        // The callback is cleared only while this object is still the registered one, so disabling
        // an older behaviour cannot unhook a newer one.
        if (handler != null && handler.PVPSingleGameFlowHandler != null && handler.PVPSingleGameFlowHandler.gameCallback == (IGameCallback)this)
        {
            handler.SetGameCallback(null);
        }
    }

    public virtual PvPPlayerData InitLocalPlayerData()
    {
        PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
        return RoomManager.CreatePlayerData(config.maxPlayer, config.pvpType == PVPType.PvP2vs2 || config.pvpType == PVPType.PvP2vs2Super);
    }

    public virtual bool IsFirstHigherSecondResult(PvPPlayerData first, PvPPlayerData second)
    {
        // A higher wave ranks first, and on a tie the smaller matchTime wins. Wave 6 beats wave 5
        // at any time, and wave 5 at 80 beats wave 5 at 90. Equal wave and time gives false in
        // both directions.
        return first.wave > second.wave || (first.wave == second.wave && first.matchTime < second.matchTime);
    }

    public virtual bool IsValidOpponentWinResult(PvPPlayerData winPlayer, PvPPlayerData localPlayer)
    {
        // Every opponent win is accepted unless a subclass overrides this.
        return true;
    }

    public virtual bool IsLoseSoFarCompareWithLeader(PvPPlayerData player, PvPPlayerData leader)
    {
        // If ABOVE_WAVE_TO_WIN were 3, a leader on wave 10 against a player on wave 7 gives true,
        // and against a player on wave 8 gives false.
        return leader.wave - player.wave >= PvPConst.ABOVE_WAVE_TO_WIN;
    }

    public virtual void OnCountDownTickEvent(string remainTimeInSeconds)
    {
    }

    public virtual void OnCountDownEndMatchTickEvent(string remainTimeInSeconds)
    {
    }

    public virtual void OnCountDownEndingMatchTickEvent(string remainTimeInSeconds)
    {
    }

    public virtual void OnGameFlowEvent(PvPGameFlowEvent eventType)
    {
    }

    public virtual void OnSomePlayerDataChangeEvent(PvPPlayerData[] listPlayerDatas, DataIn dataPlace, ArrayList disconnectedPlayers = null)
    {
    }

    public virtual void OnSubOrAddBetEvent(int betAmount, BetType type)
    {
    }

    public virtual void OnChangeLeaderEvent(int positionIndex)
    {
    }

    public virtual void ShowMsgWaitOptPlaying(bool active)
    {
    }

    public virtual void ShowMsgWaitWhileCountdownResult(bool active)
    {
    }

    public virtual void OnReplayDelayCountdownTick(int remainSecond)
    {
    }

    public virtual void OnLastOptHasLeaveRoom()
    {
    }

    public virtual void OnReplayRequest(int count)
    {
    }
}
