/*
 * Base room component that registers itself as the game-flow handler's room callback while
 * enabled. On disable it clears that registration only if it is still the registered callback. It
 * builds the local player's data and the level data from the handler's config, and parses level
 * data received from the other side. The remaining callbacks are empty, for subclasses to
 * override.
 */
using UnityEngine;

public class PvPRoomMonoBehaviour : MonoBehaviour, IRoomCallback
{
    protected virtual void OnEnable()
    {
        TSingleton<PvPGameFlowHandler>.Instance.SetRoomCallback(this);
    }

    protected virtual void OnDisable()
    {
        // Looks the handler up in the scene instead of through the singleton, so nothing is
        // cleared when none exists. The identity check leaves a callback set by another room in
        // place.
        PvPGameFlowHandler handler = FindObjectOfType<PvPGameFlowHandler>();
        if (handler != null && handler.PVPSingleGameFlowHandler != null && handler.PVPSingleGameFlowHandler.roomCallback == (IRoomCallback)this)
        {
            handler.SetRoomCallback(null);
        }
    }

    public virtual PvPPlayerData InitLocalPlayerData()
    {
        PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
        // The team flag is true for both 2vs2 types, which makes CreatePlayerData read the
        // four-player win rate.
        return RoomManager.CreatePlayerData(config.maxPlayer, config.pvpType == PVPType.PvP2vs2 || config.pvpType == PVPType.PvP2vs2Super);
    }

    public virtual string CreateLevelData()
    {
        PvPLevelGenerator generator = TSingleton<PvPLevelGenerator>.Instance;
        // The generator keeps the built level, and ToJsonString then serializes that same level,
        // so these two calls must stay in this order.
        generator.CreateLevelData(RoomManager.CalcCPRange());
        return generator.ToJsonString();
    }

    public virtual void OnGameFlowEvent(PvPGameFlowEvent eventType)
    {
    }

    public virtual void OnReceivedSyncLevelDataEvent(string jsonLevelData)
    {
        TSingleton<PvPLevelGenerator>.Instance.ParseLevelData(jsonLevelData);
    }

    public virtual void OnSubOrAddBetEvent(int betAmount, BetType betType)
    {
    }

    public virtual void OnSomePlayerDataChangeEvent(PvPPlayerData[] listPlayerDatas, DataIn dataPlace)
    {
    }

    public virtual void OnDelayCountdownTick(int remainSeconds)
    {
    }

    public virtual void OnLastReplayPlayerQuit(int countDownSeconds)
    {
    }

    public virtual void OnPublishRoomToFindOtherPlayer()
    {
    }

    public virtual void ShowRandomShip()
    {
    }
}
