/*
 * Holds one PvP game flow controller per mode as a singleton and forwards the flow, network and
 * sync calls to whichever controller the current mode selects. Awake adds both controllers as
 * components on this GameObject, so both exist before any mode is chosen. SetPhotoEventCallback
 * stores the mode and points PvPPlayerEventHandler's eventInterface at the matching controller, so
 * incoming player sync events reach the same object that PVPController returns. Room and game
 * callbacks are written into both controllers at once, so they stay in place when the mode changes
 * later.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PvPGameFlowHandler : TSingleton<PvPGameFlowHandler>, IPvPEventInterface
{
    /// <summary>
    /// Read by PVPController on every forwarded call and written by SetPhotoEventCallback.
    /// </summary>
    public PVPMode mode;
    public PVPBaseController PVPSingleGameFlowHandler;
    public PVPBaseController PVPTeamGameFlowHandler;

    /// <summary>
    /// Both controllers are created up front, so once Awake has run, the two callback setters and
    /// PVPController can use the fields whichever mode is chosen later.
    /// </summary>
    private void Awake()
    {
        // cache every mode's GameFlowHandle
        PVPSingleGameFlowHandler = gameObject.AddComponent<PVPSingleGameFlowHandler>();
        PVPTeamGameFlowHandler = gameObject.AddComponent<PVPTeamGameFlowHandler>();
    }

    /// <summary>
    /// A mode other than PVPSingle or PVPTeam still updates the stored mode but leaves
    /// eventInterface pointing at its previous target.
    /// </summary>
    public void SetPhotoEventCallback(PVPMode mode)
    {
        BPDebug.LogMessage("" + mode);
        this.mode = mode;
        // set callback between player event and game flow
        if (mode == PVPMode.PVPSingle)
            TSingleton<PvPPlayerEventHandler>.Instance.eventInterface = PVPSingleGameFlowHandler;
        else if (mode == PVPMode.PVPTeam)
            TSingleton<PvPPlayerEventHandler>.Instance.eventInterface = PVPTeamGameFlowHandler;
    }

    public PVPBaseController PVPController
    {
        // Any mode that is not PVPSingle, including one that SetPhotoEventCallback did not wire
        // up, resolves to the team controller.
        get { return mode == PVPMode.PVPSingle ? PVPSingleGameFlowHandler : PVPTeamGameFlowHandler; }
    }

    /// <summary>
    /// Written into both controllers so the callback is already set on whichever controller a later
    /// mode selects.
    /// </summary>
    public void SetRoomCallback(IRoomCallback roomCallback)
    {
        PVPSingleGameFlowHandler.roomCallback = roomCallback;
        PVPTeamGameFlowHandler.roomCallback = roomCallback;
    }

    public void SetGameCallback(IGameCallback gameCallback)
    {
        PVPSingleGameFlowHandler.gameCallback = gameCallback;
        PVPTeamGameFlowHandler.gameCallback = gameCallback;
    }

    public bool ForceChangeMasterClient
    {
        get { return PVPController.ForceChangeMasterClient; }
    }

    /// <summary>
    /// Like the members below, this resolves PVPController at call time, so a mode change between
    /// calls sends later calls to the other controller.
    /// </summary>
    public void QuickPlay(PvPGameConfig config)
    {
        PVPController.QuickPlay(config);
    }

    public void QuickPlayOther()
    {
        PVPController.QuickPlayOther();
    }

    public void Replay()
    {
        PVPController.Replay();
    }

    public void ReconnectAndJoin()
    {
        PVPController.ReconnectAndJoin();
    }

    public void CreateRoomWithCode(PvPGameConfig config)
    {
        PVPController.CreateRoomWithCode(config);
    }

    public void JoinRoomWithCode(PvPGameConfig config)
    {
        PVPController.JoinRoomWithCode(config);
    }

    public void FireGameEvent(PvPSyncDataCode gameEvent, PvPPlayerData data = null)
    {
        PVPController.FireGameEvent(gameEvent, data);
    }

    public PvPGameConfig Config
    {
        get { return PVPController.Config; }
    }

    // for network call backs
    public void OnLeftRoom()
    {
        PVPController.OnLeftRoom();
    }

    public void OnDisconnectFromPhoton()
    {
        PVPController.OnDisconnectFromPhoton();
    }

    // on player left
    public void OnOpponentDisconnected(PhotonPlayer otherPlayer)
    {
        PVPController.OnOpponentDisconnected(otherPlayer);
    }

    // on new player join
    public void OnOpponentConnected(PhotonPlayer otherPlayer)
    {
        PVPController.OnOpponentConnected(otherPlayer);
    }

    public void LeaveRoom(Action leaveSuccessCallback = null)
    {
        PVPController.LeaveRoom(leaveSuccessCallback);
    }

    public void Connect(Action<bool> callback, float delayCallBack = 3f)
    {
        PVPController.Connect(callback, delayCallBack);
    }


    public void JoinRoomFaild()
    {
        PVPController.JoinRoomFaild();
    }

    public void CheckStartGame(bool isMasterClient)
    {
        PVPController.CheckStartGame(isMasterClient);
    }

    public void StartLoadingGame(float delay)
    {
        PVPController.StartLoadingGame(delay);
    }

    public void OnParseJsonLevelData(object data)
    {
        PVPController.OnParseJsonLevelData(data);
    }

    /// <summary>
    /// Declared virtual so a subclass can handle these player sync events before or instead of
    /// forwarding them to the active controller.
    /// </summary>
    public virtual void OnReplayRequestEvent(PvPPlayerData replayPlayer)
    {
        PVPController.OnReplayRequestEvent(replayPlayer);
    }

    public virtual void OnOpponentWin(PhotonPlayer winPlayer, PvPPlayerData winPlayerData)
    {
        PVPController.OnOpponentWin(winPlayer, winPlayerData);
    }

    public virtual void OnOpponentDeath(PvPPlayerData deathPlayer)
    {
        PVPController.OnOpponentDeath(deathPlayer);
    }

    public virtual void OnOpponentDataChange(DataIn dataIn)
    {
        PVPController.OnOpponentDataChange(dataIn);
    }

    public virtual void OnOpponentLoadGameCompleted()
    {
        PVPController.OnOpponentLoadGameCompleted();
    }

    public virtual void OnStartCountDown(PvPPlayerData triggerPlayer)
    {
        PVPController.OnStartCountDown(triggerPlayer);
    }

    public virtual void OnStopCountDown()
    {
        PVPController.OnStopCountDown();
    }

    public virtual void OnSyncEndgameWithWinPlayerData(PvPPlayerData[] winPlayers, PvPPlayerData[] losePlayers)
    {
        PVPController.OnSyncEndgameWithWinPlayerData(winPlayers, losePlayers);
    }

    public void DispatchGameFlowEvent(PvPGameFlowEvent gameFlowEvent)
    {
        PVPController.DispatchGameFlowEvent(gameFlowEvent);
    }

    public void onTimeTickCallback(string data)
    {
        PVPController.onTimeTickCallback(data);
    }

    public void PublishLocalPlayerData(bool resetOnly)
    {
        PVPController.PublishLocalPlayerData(resetOnly);
    }

    public void KickAllPlayer()
    {
        PVPController.KickAllPlayer();
    }

    public int TotalMatchTime
    {
        get { return PVPController.TotalMatchTime; }
    }
}
