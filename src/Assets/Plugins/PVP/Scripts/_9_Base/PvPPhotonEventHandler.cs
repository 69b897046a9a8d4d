/*
 * Wraps Photon networking for PvP: connecting, joining or creating rooms, leaving, and relaying
 * Photon callbacks to PvPGameFlowHandler and PvPPlayerEventHandler. Each join or create request
 * subscribes OnEventCall and starts a coroutine that connects if needed, waits until Photon is
 * ready and then issues the request; the outcome arrives later through overrides such as
 * OnJoinedRoom, OnPhotonJoinRoomFailed and OnPhotonRandomJoinFailed. isJoiningRoom is raised by
 * each request and cleared by those outcomes, and LeaveRoom waits on it briefly before leaving.
 * Room matching uses one custom room property whose key is built from the player count and whose
 * value is a filter taken from the config.
 */
using System;
using System.Collections;
using ExitGames.Client.Photon;
using Firebase.Analytics;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PvPPhotonEventHandler : PvPSington<PvPPhotonEventHandler>
{
    /// <summary>
    /// Kept from LeaveRoom until ILeaveRoom or OnLeftRoom invokes it.
    /// </summary>
    System.Action leaveRoomCallback;
    /// <summary>
    /// True from a join or create request until the join succeeds, fails or the room is left;
    /// ILeaveRoom holds the leave back while it is set.
    /// </summary>
    bool isJoiningRoom;
    bool isLeftRoom;
    bool isJoiningRoomWithCode;
    /// <summary>
    /// Each coroutine handle is kept so that a repeated request can stop the earlier run through
    /// CheckStopCorountine before starting a new one.
    /// </summary>
    Coroutine mILeaveRoom;
    Coroutine mIConnect;
    Coroutine mIJoinRandomRoom;

    Coroutine mICreateRoomWithCode;

    Coroutine mIJoinRoomWithCode;
    /// <summary>
    /// Seconds left before ILeaveRoom stops waiting on a pending join; set to 2 by each LeaveRoom.
    /// </summary>
    float waitLeaveTimeOutCount;


    public void JoinRandomRoom(PvPGameConfig config)
    {
        isJoiningRoom = true;
        // Removing before adding leaves exactly one subscription however many requests are made,
        // so each event is handled once.
        PhotonNetwork.OnEventCall -= this.OnEventCall;
        PhotonNetwork.OnEventCall += this.OnEventCall;
        // Stops any earlier random-join coroutine so two joins do not run side by side.
        CheckStopCorountine(ref mIJoinRandomRoom);
        mIJoinRandomRoom = StartCoroutine(IJoinRandomRoom(config));
    }


    public void CreateRoomWithCode(PvPGameConfig config)
    {
        isJoiningRoom = true;
        PhotonNetwork.OnEventCall -= this.OnEventCall;
        PhotonNetwork.OnEventCall += this.OnEventCall;

        CheckStopCorountine(ref mICreateRoomWithCode);
        mICreateRoomWithCode = StartCoroutine(ICreateRoomWithCode(config));
    }

    public void JoinRoomWithCode(PvPGameConfig config)
    {
        isJoiningRoom = true;
        PhotonNetwork.OnEventCall -= this.OnEventCall;
        PhotonNetwork.OnEventCall += this.OnEventCall;
        CheckStopCorountine(ref mIJoinRoomWithCode);
        mIJoinRoomWithCode = StartCoroutine(IJoinRoomWithCode(config));
    }


    public void Connect()
    {
        string photonVersionStr;
        // A stored nonzero PhotonVersion replaces PvPConst.version as the version string; for
        // example a stored 5 connects with "5", while 0 or no entry uses the constant.
        int photonVersion = PlayerPrefs.GetInt("PhotonVersion", 0);
        if (photonVersion == 0)
            photonVersionStr = PvPConst.version;
        else
            photonVersionStr = photonVersion.ToString();
        Debug.Log("version: " + photonVersionStr);
        PhotonNetwork.ConnectUsingSettings(photonVersionStr);
    }

    public void LeaveRoom(System.Action leaveRoomCallback = null)
    {
        // With no network no leave request is made, and the callback runs at once so the caller is
        // not left waiting.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (leaveRoomCallback != null)
                leaveRoomCallback.Invoke();
        }
        else
        {
            this.leaveRoomCallback = leaveRoomCallback;
            CheckStopCorountine(ref mILeaveRoom);
            // Gives a pending join up to 2 seconds to settle before the leave goes ahead anyway.
            waitLeaveTimeOutCount = 2;
            mILeaveRoom = StartCoroutine(ILeaveRoom());
        }
    }

    IEnumerator ILeaveRoom()
    {
        // Counts down by frame time while a join is in flight; the loop ends when the join
        // resolves or the 2 seconds run out, about 120 frames at 60 fps.
        while (isJoiningRoom && waitLeaveTimeOutCount > 0)
        {
            waitLeaveTimeOutCount -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // A false result means the leave did not start, so the callback runs here rather than
        // waiting for OnLeftRoom.
        if (!PhotonNetwork.LeaveRoom())
        {
            if (leaveRoomCallback != null)
                leaveRoomCallback.Invoke();
            yield break;
        }

        // The same holds when no longer connected; on the normal path the callback is left to
        // OnLeftRoom.
        if (!PhotonNetwork.connected)
        {
            if (leaveRoomCallback != null)
                leaveRoomCallback.Invoke();
            yield break;
        }
    }

    public void Disconnect()
    {
        PhotonNetwork.Disconnect();
    }

    public void KickPlayer(PhotonPlayer player)
    {
        PhotonNetwork.CloseConnection(player);
    }

    /// <summary>
    /// Closes the room and replaces its filter property with privateKey, so random joins that ask
    /// for a config filter value stop matching it.
    /// </summary>
    public void UnpublishRoom(int privateKey, int maxPlayer)
    {
        Room room = PhotonNetwork.room;
        if (room != null)
        {
            var customeProperties = room.CustomProperties;
            room.IsOpen = false;
            TrySetValue(ref customeProperties, MakeRoomFilterKeyByMaxPlayer(maxPlayer), privateKey);
            room.SetCustomProperties(customeProperties);
        }
    }


    /// <summary>
    /// Reads the filter property back as an int, returning 0 when there is no room or no such
    /// property.
    /// </summary>
    public int GetPrivateKey(int maxPlayer)
    {
        int privateKey = 0;
        Room room = PhotonNetwork.room;
        if (room != null)
        {
            var customeProperties = room.CustomProperties;
            privateKey = (int) TryGetValue(ref customeProperties, MakeRoomFilterKeyByMaxPlayer(maxPlayer), privateKey);
            room.SetCustomProperties(customeProperties);
        }

        return privateKey;
    }

    public bool IsLeftRoom
    {
        get { return isLeftRoom; }
    }


    public void OnEventCall(byte eventCode, object content, int senderId)
    {
        // Only LevelData is acted on; every other code is ignored here.
        PvPSyncDataCode pvpEventCode = (PvPSyncDataCode) eventCode;
        switch (pvpEventCode)
        {
            case PvPSyncDataCode.LevelData:
                // A non-master client parses the level data sent by the master, marks all players
                // as joined and starts loading after the config's roomDelayTime, with parsing done
                // first so the data is in place before loading starts.
                if (!PhotonNetwork.isMasterClient)
                {
                    PvPGameFlowHandler flowHandler = PvPGameFlowHandler.Instance;
                    flowHandler.OnParseJsonLevelData(content);
                    flowHandler.DispatchGameFlowEvent(PvPGameFlowEvent.AllPlayerJoinedRoomDone);
                    flowHandler.StartLoadingGame(flowHandler.Config.roomDelayTime);
                }
                break;
        }
    }


    public override void OnPhotonPlayerConnected(PhotonPlayer other)
    {
        Debug.Log("OnPhotonPlayerConnected");
        PvPGameFlowHandler.Instance.OnOpponentConnected(other);
    }

    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        Debug.Log("OnMasterClientSwitched");
        // When the local client becomes master and the active controller reports
        // ForceChangeMasterClient, all players are kicked.
        if (PhotonNetwork.isMasterClient && PvPGameFlowHandler.Instance.ForceChangeMasterClient)
        {
            PvPGameFlowHandler.Instance.KickAllPlayer();
        }
    }

    public override void OnPhotonMaxCccuReached()
    {
        Debug.Log("OnPhotonMaxCccuReached");
       FirebaseAnalytics.LogEvent("PhotonMaxCCUReach");
    }

    public virtual void OnPhotonRandomJoinFailed()
    {
        Debug.Log("OnPhotonRandomJoinFailed");
        PvPGameConfig config = PvPGameFlowHandler.Instance.Config;
        // Widens the search one filter at a time while a later filter remains; for example, with
        // three filters, index 0 retries with filter 1, and a failure at index 2 creates a room
        // instead.
        if (config.roomFilterIndex < config.roomFilters.Length - 1)
        {
            config.roomFilterIndex++;
            PhotonNetwork.JoinRandomRoom(CreateRoomProps(config, config.roomFilterIndex), (byte) config.maxPlayer);
        }
        else
        {
            Debug.Log("Creating romm.....................................");
            RoomOptions ro = new RoomOptions();
            // The filter key is listed for the lobby so that later random joins can match this
            // room by that property.
            string[] defaultLobbyProps = new string[] {MakeRoomFilterKeyByMaxPlayer(config.maxPlayer)};
            ro.PlayerTtl = 1000;
            ro.CustomRoomPropertiesForLobby = defaultLobbyProps;
            ro.PublishUserId = true;
            ro.MaxPlayers = (byte) config.maxPlayer;
            // A created room always carries the first filter, whatever index the search had
            // reached.
            ro.CustomRoomProperties = CreateRoomProps(config, 0);
            PhotonNetwork.CreateRoom(null, ro, TypedLobby.Default);
            // A maxPlayer of 2 is logged as a two-player match and any other count as four-player.
            Singleton<AnalysticManager>.Instance.PVPRoomMatchEvent(
                config.maxPlayer == 2 ? "PVPMatchTwoPlayer" : "PVPMatchFourPlayer",
                config.roomFilters[0],
                config.roomFilterIndex
            );
        }
    }

    public override void OnDisconnectedFromPhoton()
    {
        Singleton<AnalysticManager>.Instance.TrackingEventMyPvPDissconected(PhotonNetwork.player.userId);
        Debug.LogError("OnDisconnectedFromPhoton");
        PvPGameFlowHandler.Instance.OnDisconnectFromPhoton();
        // Unsubscribing here lets the next request subscribe again exactly once.
        PhotonNetwork.OnEventCall -= OnEventCall;
    }

    public override void OnConnectionFail(DisconnectCause cause)
    {
        Debug.LogError("OnConnectionFail " + cause);
        Singleton<AnalysticManager>.Instance.TrackingEventPvPConnectionFaid(cause.ToString());
    }

    public override void OnLeftRoom()
    {
        isJoiningRoom = false;
        Debug.Log("OnLeftRoom");
        isLeftRoom = true;
        PhotonNetwork.OnEventCall -= OnEventCall;
        PvPGameFlowHandler.Instance.OnLeftRoom();
        // The leave callback is skipped while the controller's forceDisconnectReplayTimeout is
        // set.
        if (!PvPGameFlowHandler.Instance.PVPController.forceDisconnectReplayTimeout && leaveRoomCallback != null)
            leaveRoomCallback.Invoke();
    }

    public override void OnJoinedRoom()
    {
        if (PhotonNetwork.isMasterClient)
        {
            Debug.Log("MasterClient");
        }

        isLeftRoom = false;
        isJoiningRoom = false;
        Debug.Log("OnJoinedRoom");
        isJoiningRoomWithCode = true;
        // Publishes the local player data on every successful join so that the other players
        // receive it.
        PvPGameFlowHandler.Instance.PublishLocalPlayerData(false);
    }

    public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        Debug.Log("OnPhotonCreateRoomFailed");
        isJoiningRoom = false;
        isJoiningRoomWithCode = false;
        PvPGameFlowHandler.Instance.JoinRoomFaild();
    }

    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        isJoiningRoom = false;
        isJoiningRoomWithCode = false;
        PvPGameFlowHandler.Instance.JoinRoomFaild();
    }

    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        Debug.Log("OnFailedToConnectToPhoton" + cause);
        // Only a failure during a pending request stops all three join coroutines and reports the
        // failed join; otherwise the failure is only logged.
        if (isJoiningRoom)
        {
            CheckStopCorountine(ref mIJoinRandomRoom);
            CheckStopCorountine(ref mICreateRoomWithCode);
            CheckStopCorountine(ref mIJoinRoomWithCode);
            isJoiningRoom = false;
            isJoiningRoomWithCode = false;
            PvPGameFlowHandler.Instance.JoinRoomFaild();
        }
    }

    public override void OnCreatedRoom()
    {
        Debug.Log("OnCreatedRoom");
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Singleton<AnalysticManager>.Instance.TrackingEventOpponentPvPDissconected();
        PvPGameFlowHandler.Instance.OnOpponentDisconnected(otherPlayer);
    }

    public override void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
        // Photon passes the player at index 0 and the changed properties at index 1; the event
        // code is read from property "c", which the sender's SendSyncData writes.
        PhotonPlayer photonPlayer = playerAndUpdatedProps[0] as PhotonPlayer;
        Hashtable props = playerAndUpdatedProps[1] as Hashtable;
        PvPSyncDataCode eventCode = ParseEventCode(props);
        PvPPlayerEventHandler.Instance.OnReceivedSyncData(photonPlayer, eventCode, props);
    }

    IEnumerator IJoinRoomWithCode(PvPGameConfig config)
    {
        if (!PhotonNetwork.connectedAndReady)
            Connect();
        while (!PhotonNetwork.connectedAndReady)
            yield return new WaitForEndOfFrame();

        Debug.Log("Joining Room with code ...");
        // The room code is used as the room name, which matches the name that ICreateRoomWithCode
        // gives the room.
        PhotonNetwork.JoinRoom(config.password);
    }

    /// <summary>
    /// Parses a found value as an int through its string form, so a non-numeric value makes
    /// int.Parse throw; a missing or null value returns the default.
    /// </summary>
    object TryGetValue(ref Hashtable hashtable, string key, object defaulValue)
    {
        object value = null;
        hashtable.TryGetValue(key, out value);
        if (value != null)
            return int.Parse(value.ToString());
        return defaulValue;
    }

    /// <summary>
    /// Reopens the room and writes back the filter property for the config's current filter index,
    /// reversing what UnpublishRoom changed.
    /// </summary>
    public void PublishRoom(PvPGameConfig config)
    {
        Room room = PhotonNetwork.room;
        if (room != null)
        {
            Debug.LogError("PublishRoom..............");
            room.IsOpen = true;
            var customeProperties = CreateRoomProps(config, config.roomFilterIndex);
            room.SetCustomProperties(customeProperties);
        }
    }

    PvPSyncDataCode ParseEventCode(Hashtable props)
    {
        byte value = 0;
        // A missing "c" yields code 0; the unboxing cast expects a byte, which is what
        // SendSyncData stores.
        if (props.ContainsKey("c"))
            value = (byte) props["c"];

        PvPSyncDataCode eventCode = (PvPSyncDataCode) value;
        return eventCode;
    }

    IEnumerator IJoinRandomRoom(PvPGameConfig config)
    {
        if (!PhotonNetwork.connectedAndReady)
            Connect();
        while (!PhotonNetwork.connectedAndReady)
            yield return new WaitForEndOfFrame();

        Debug.Log("Joining Random Room ...");
        // Matches only rooms whose filter property equals the current filter and whose size equals
        // maxPlayer.
        PhotonNetwork.JoinRandomRoom(CreateRoomProps(config, config.roomFilterIndex), (byte) config.maxPlayer);
    }


    public override void OnJoinedLobby()
    {
        Debug.LogError("OnJoinedLobby");
    }

    public override void OnConnectedToMaster()
    {
        Debug.LogError("OnConnectedToMaster");
    }

    IEnumerator ICreateRoomWithCode(PvPGameConfig config)
    {
        if (!PhotonNetwork.connectedAndReady)
            Connect();
        while (!PhotonNetwork.connectedAndReady)
            yield return new WaitForEndOfFrame();

        Debug.Log("Creating Room with code ...");
        RoomOptions ro = new RoomOptions();
        ro.PlayerTtl = 1000;
        ro.MaxPlayers = (byte) config.maxPlayer;
        // The room gets no filter property, so random joins that ask for one do not match it.
        PhotonNetwork.CreateRoom(config.password, ro, TypedLobby.Default);
    }


    /// <summary>
    /// Clearing the handle as well keeps the same coroutine from being stopped twice.
    /// </summary>
    void CheckStopCorountine(ref Coroutine coroutine)
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
    }

    string MakeRoomFilterKeyByMaxPlayer(int maxPlayer)
    {
        // The key is "a" followed by the player count, for example "a4" for four players, so rooms
        // of different sizes use separate keys.
        return string.Format("{0}{1}", "a", maxPlayer);
    }

    ExitGames.Client.Photon.Hashtable CreateRoomProps(PvPGameConfig config, int roomFilterIndex)
    {
        ExitGames.Client.Photon.Hashtable customeProp = new ExitGames.Client.Photon.Hashtable();
        Debug.Log("roomFilterIndex = " + roomFilterIndex);
        // roomFilterIndex must lie inside roomFilters, or the indexing throws.
        Debug.Log("config.roomFilters[roomFilterIndex] = " + config.roomFilters[roomFilterIndex]);
        TrySetValue(ref customeProp, MakeRoomFilterKeyByMaxPlayer(config.maxPlayer),
            config.roomFilters[roomFilterIndex]);
        return customeProp;
    }

    /// <summary>
    /// Overwrites an existing key instead of calling Add, which would throw on a duplicate key.
    /// </summary>
    void TrySetValue(ref ExitGames.Client.Photon.Hashtable hashtable, string key, object value)
    {
        if (hashtable.ContainsKey(key))
            hashtable[key] = value;
        else
            hashtable.Add(key, value);
    }

    public override void OnConnectedToPhoton()
    {
        Debug.Log("OnConnectedToPhoton");
    }
}
