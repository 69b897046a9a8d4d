// Stand-in for PUN classic's PhotonNetwork: a local, offline-style network where connecting succeeds, rooms live in this process and hold the local player (and, in a room open to random matchmaking, the other players the server puts there, who report their match loaded when the local player's has), and every result and callback arrives through the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
    public delegate void EventCallback(byte eventCode, object content, int senderId);

    public static EventCallback OnEventCall;

    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();

    const short GameIdAlreadyExists = 32766;
    const short GameFull = 32765;
    const short GameClosed = 32764;
    const short NoRandomMatchFound = 32760;
    const short GameDoesNotExist = 32758;

    static ClientState state = ClientState.PeerCreated;
    static ClientState stateBeforeJoin;
    static PhotonPlayer localPlayer = new PhotonPlayer();
    static Room currentRoom;
    static TypedLobby currentLobby = TypedLobby.Default;
    static bool insideLobby;
    static readonly List<Room> rooms = new List<Room>();
    static Room rejoinRoom;
    static int rejoinActorId;
    static float rejoinUntil;

    /// <summary>
    /// Fixed false with no setter, whereas PUN lets offlineMode be set to play in a room without a
    /// server.
    /// </summary>
    public static bool offlineMode { get { return false; } }

    public static bool connected
    {
        get
        {
            return state == ClientState.ConnectedToMaster || state == ClientState.JoinedLobby || state == ClientState.Joining
                || state == ClientState.Joined || state == ClientState.Leaving;
        }
    }

    public static bool connectedAndReady
    {
        get { return state == ClientState.ConnectedToMaster || state == ClientState.JoinedLobby || state == ClientState.Joined; }
    }

    public static ClientState connectionStateDetailed { get { return state; } }

    public static TypedLobby lobby { get { return currentLobby; } }

    public static Room room { get { return state == ClientState.Joined || state == ClientState.Leaving ? currentRoom : null; } }

    public static PhotonPlayer player { get { return localPlayer; } }

    public static PhotonPlayer[] playerList
    {
        get { return room != null ? currentRoom.players.ToArray() : new[] { localPlayer }; }
    }

    public static PhotonPlayer[] otherPlayers
    {
        get { return room != null ? currentRoom.players.Where(p => p != localPlayer).ToArray() : new PhotonPlayer[0]; }
    }

    public static bool isMasterClient { get { return room != null && localPlayer.IsMasterClient; } }

    static bool OnMasterServer { get { return state == ClientState.ConnectedToMaster || state == ClientState.JoinedLobby; } }

    internal static void Enqueue(Action action) { PhotonHandler.Enqueue(action); }

    static void Send(string message, params object[] args) { PhotonHandler.SendMonoMessage(message, args); }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (state != ClientState.PeerCreated && state != ClientState.Disconnected)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + state);
            return false;
        }
        state = ClientState.ConnectingToMasterserver;
        // Connecting succeeds on the next frame without reading server settings, and the default
        // lobby follows as in PUN with autoJoinLobby on, which this stub cannot turn off.
        Enqueue(() =>
        {
            if (state != ClientState.ConnectingToMasterserver) return;
            state = ClientState.ConnectedToMaster;
            Send("OnConnectedToPhoton");
            if (state != ClientState.ConnectedToMaster) return;
            EnterLobby(TypedLobby.Default);
        });
        return true;
    }

    public static bool ReconnectAndRejoin()
    {
        if (state != ClientState.Disconnected || rejoinRoom == null) return false;
        Room target = rejoinRoom;
        int actorId = rejoinActorId;
        // The seat is kept by this process instead of the server: a negative player TTL keeps it
        // forever, otherwise the call must come before the deadline Disconnect stored, or it fails
        // and the seat is dropped.
        bool inTime = target.playerTtl < 0 || Time.realtimeSinceStartup <= rejoinUntil;
        rejoinRoom = null;
        if (!inTime) return false;
        state = ClientState.Joining;
        stateBeforeJoin = ClientState.ConnectedToMaster;
        Enqueue(() =>
        {
            if (state != ClientState.Joining) return;
            Send("OnConnectedToPhoton");
            if (state != ClientState.Joining) return;
            if (!rooms.Contains(target)) rooms.Add(target);
            EnterRoom(target, false, actorId);
        });
        return true;
    }

    public static void Disconnect()
    {
        bool wasConnected = state != ClientState.PeerCreated && state != ClientState.Disconnected;
        bool wasInRoom = room != null;
        rejoinRoom = null;
        if (wasInRoom && currentRoom.playerTtl != 0)
        {
            rejoinRoom = currentRoom;
            rejoinActorId = localPlayer.actorId;
            rejoinUntil = Time.realtimeSinceStartup + currentRoom.playerTtl / 1000f;
            currentRoom.players.Remove(localPlayer);
        }
        PhotonHandler.ClearQueue();
        state = wasConnected ? ClientState.Disconnected : state;
        currentRoom = null;
        currentLobby = TypedLobby.Default;
        insideLobby = false;
        rooms.Clear();
        localPlayer = new PhotonPlayer();
        if (!wasConnected) return;
        Enqueue(() =>
        {
            if (wasInRoom) Send("OnLeftRoom");
            Send("OnDisconnectedFromPhoton");
        });
    }

    public static bool JoinLobby(TypedLobby typedLobby)
    {
        if (!OnMasterServer)
        {
            Debug.LogError("JoinLobby() failed. Client is not on the master server or not ready. State: " + state);
            return false;
        }
        TypedLobby target = typedLobby ?? TypedLobby.Default;
        Enqueue(() =>
        {
            if (OnMasterServer) EnterLobby(target);
        });
        return true;
    }

    static void EnterLobby(TypedLobby target)
    {
        currentLobby = target;
        insideLobby = true;
        state = ClientState.JoinedLobby;
        Send("OnJoinedLobby");
        if (state == ClientState.JoinedLobby) Send("OnReceivedRoomListUpdate");
    }

    public static RoomInfo[] GetRoomList()
    {
        if (state != ClientState.JoinedLobby) return new RoomInfo[0];
        return rooms.Where(r => r.isVisible && r.isOpen && !r.IsFull && r.lobby.SameAs(currentLobby)).Cast<RoomInfo>().ToArray();
    }

    static bool StartJoining(string operation)
    {
        if (!OnMasterServer)
        {
            Debug.LogError(operation + " failed. Client is not on the master server or not yet ready to call operations. State: " + state);
            return false;
        }
        stateBeforeJoin = state;
        state = ClientState.Joining;
        return true;
    }

    static void JoinFailed(string message, short code, string text)
    {
        state = stateBeforeJoin;
        Send(message, (object)new object[] { code, text });
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!StartJoining("CreateRoom()")) return false;
        TypedLobby targetLobby = typedLobby ?? (insideLobby ? currentLobby : TypedLobby.Default);
        string name = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName;
        Enqueue(() =>
        {
            if (state != ClientState.Joining) return;
            if (rooms.Any(r => r.name == name))
            {
                JoinFailed("OnPhotonCreateRoomFailed", GameIdAlreadyExists, "A game with the specified id already exist.");
                return;
            }
            var created = new Room(name, roomOptions, targetLobby);
            rooms.Add(created);
            EnterRoom(created, true, 0);
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (string.IsNullOrEmpty(roomName))
        {
            Debug.LogError("JoinRoom() failed. A room name is required.");
            return false;
        }
        if (!StartJoining("JoinRoom()")) return false;
        Enqueue(() =>
        {
            if (state != ClientState.Joining) return;
            Room target = rooms.FirstOrDefault(r => r.name == roomName);
            if (target == null) JoinFailed("OnPhotonJoinRoomFailed", GameDoesNotExist, "Game does not exist");
            else if (!target.isOpen) JoinFailed("OnPhotonJoinRoomFailed", GameClosed, "Game closed");
            else if (target.IsFull) JoinFailed("OnPhotonJoinRoomFailed", GameFull, "Game full");
            else EnterRoom(target, false, 0);
        });
        return true;
    }

    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (!StartJoining("JoinRandomRoom()")) return false;
        TypedLobby targetLobby = insideLobby ? currentLobby : TypedLobby.Default;
        Hashtable expected = expectedCustomRoomProperties == null ? null : new Hashtable(expectedCustomRoomProperties.Count);
        if (expected != null) foreach (KeyValuePair<object, object> pair in expectedCustomRoomProperties) expected[pair.Key] = pair.Value;
        Enqueue(() =>
        {
            if (state != ClientState.Joining) return;
            Room match = rooms.FirstOrDefault(r => r.isOpen && r.isVisible && !r.IsFull && r.lobby.SameAs(targetLobby)
                && (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers) && r.MatchesLobbyProperties(expected));
            if (match == null) JoinFailed("OnPhotonRandomJoinFailed", NoRandomMatchFound, "No match found");
            else EnterRoom(match, false, 0);
        });
        return true;
    }

    // The matchmaking server: other players looking for a random room with the same lobby properties are put, one a
    // second, into the open, listed room the local player is in until it is full, each with its player data, which it
    // publishes once joined (PublishJoiningPlayerData). Of themselves they only report their match loaded (OthersReportMatchLoaded).
    internal static void PlaceWaitingPlayers()
    {
        Room target = room;
        if (target == null || state != ClientState.Joined || !target.isOpen || !target.isVisible || target.IsFull
            || target.propertiesListedInLobby.Length == 0) return;
        if (target.nextPlacement == 0f) target.nextPlacement = Time.realtimeSinceStartup + 1f;
        if (Time.realtimeSinceStartup < target.nextPlacement) return;
        target.nextPlacement = Time.realtimeSinceStartup + 1f;
        var other = new PhotonPlayer();
        other.actorId = ++target.lastActorId;
        var published = localPlayer.CustomProperties["g"] as Hashtable;
        if (published != null) other.CustomProperties["g"] = JoiningPlayerData(published, other.actorId);
        target.players.Add(other);
        Send("OnPhotonPlayerConnected", other);
        if (published != null) PublishJoiningPlayerData(target, other);
    }

    // As a joining client of the game does, a matchmade player publishes its player data once in the room: its "g"
    // property with the room-data-change code ("c"), which the room's players read as an opponent's data.
    static void PublishJoiningPlayerData(Room target, PhotonPlayer other)
    {
        var report = new Hashtable();
        report["c"] = (byte)PvPSyncDataCode.RoomDataChange;
        report["g"] = other.CustomProperties["g"];
        Enqueue(() =>
        {
            if (room != target || !target.players.Contains(other)) return;
            Room.Merge(other.CustomProperties, report);
            Send("OnPhotonPlayerPropertiesChanged", (object)new object[] { other, report });
        });
    }

    // A matchmade player joins with the player data its game publishes (the game's "g" property), of the local player's
    // kind, under its own id and name.
    static Hashtable JoiningPlayerData(Hashtable published, int actorId)
    {
        var data = new Hashtable();
        foreach (KeyValuePair<object, object> pair in published) data[pair.Key] = pair.Value;
        data[PvPConst.ID_KEY] = "player" + actorId;
        data[PvPConst.NAME_KEY] = "Player " + actorId;
        return data;
    }

    // The game's players report their match loaded with the player property "d" set to 1. When the local player's match
    // has loaded, each matchmade player in the room reports its own, under the same event code: the one message the
    // match waits for. They send nothing else.
    internal static bool HasLoadedMatch(PhotonPlayer player)
    {
        object loaded = player.CustomProperties["d"];
        return loaded != null && loaded.ToString() == "1";
    }

    internal static void OthersReportMatchLoaded(Hashtable localChanges)
    {
        Room target = room;
        if (target == null) return;
        foreach (PhotonPlayer other in target.players.Where(p => p != localPlayer).ToArray())
        {
            var report = new Hashtable();
            report["c"] = localChanges["c"];
            report["d"] = 1;
            Enqueue(() =>
            {
                if (room != target || !target.players.Contains(other)) return;
                Room.Merge(other.CustomProperties, report);
                Send("OnPhotonPlayerPropertiesChanged", (object)new object[] { other, report });
            });
        }
    }

    static void EnterRoom(Room target, bool created, int actorId)
    {
        localPlayer.actorId = actorId > 0 ? actorId : ++target.lastActorId;
        if (!target.players.Contains(localPlayer)) target.players.Add(localPlayer);
        if (target.players.All(p => p.actorId != target.masterClientId)) target.masterClientId = target.players.Min(p => p.actorId);
        currentRoom = target;
        insideLobby = false;
        state = ClientState.Joined;
        if (created) Send("OnCreatedRoom");
        if (room == target) Send("OnJoinedRoom");
    }

    public static bool LeaveRoom()
    {
        if (state != ClientState.Joined)
        {
            Debug.LogWarning("LeaveRoom() failed. Client is not in a room. State: " + state);
            return false;
        }
        state = ClientState.Leaving;
        Enqueue(() =>
        {
            if (state != ClientState.Leaving) return;
            RemoveLocalFromRoom();
            state = ClientState.ConnectedToMaster;
            Send("OnLeftRoom");
            if (state == ClientState.ConnectedToMaster) EnterLobby(currentLobby);
        });
        return true;
    }

    static void RemoveLocalFromRoom()
    {
        if (currentRoom != null)
        {
            currentRoom.players.Remove(localPlayer);
            if (currentRoom.players.Count > 0 && currentRoom.players.All(p => p.actorId != currentRoom.masterClientId))
                currentRoom.masterClientId = currentRoom.players.Min(p => p.actorId);
        }
        currentRoom = null;
        localPlayer.actorId = -1;
    }

    public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
    {
        if (!isMasterClient || masterClientPlayer == null || !currentRoom.players.Contains(masterClientPlayer))
        {
            Debug.LogWarning("SetMasterClient() failed. Only the master client can set another player of the room as master.");
            return false;
        }
        Room target = currentRoom;
        Enqueue(() =>
        {
            if (room != target || !target.players.Contains(masterClientPlayer) || target.masterClientId == masterClientPlayer.actorId) return;
            target.masterClientId = masterClientPlayer.actorId;
            Send("OnMasterClientSwitched", masterClientPlayer);
        });
        return true;
    }

    public static bool CloseConnection(PhotonPlayer kickPlayer)
    {
        if (!isMasterClient)
        {
            Debug.LogError("CloseConnection() failed. Only the master client can kick players.");
            return false;
        }
        if (kickPlayer == null) return false;
        Room target = currentRoom;
        // Only kicking the local player has an effect, making it leave the room; unlike PUN, any
        // other player stays and no OnPhotonPlayerDisconnected follows.
        Enqueue(() =>
        {
            if (room != target || !target.players.Contains(kickPlayer)) return;
            if (kickPlayer == localPlayer) LeaveRoom();
        });
        return true;
    }

    internal static bool RaiseLocally(byte eventCode, object content, RaiseEventOptions options)
    {
        if (state != ClientState.Joined) return false;
        int senderId = localPlayer.actorId;
        bool reachesLocal;
        // Events reach only local listeners: PUN's default Others group and target lists without
        // the sender deliver nothing here, yet the call still returns true whenever the client is
        // in a room.
        if (options.TargetActors != null) reachesLocal = options.TargetActors.Contains(senderId);
        else if (options.Receivers == ReceiverGroup.All) reachesLocal = true;
        else if (options.Receivers == ReceiverGroup.MasterClient) reachesLocal = isMasterClient;
        else reachesLocal = false;
        if (reachesLocal)
            Enqueue(() =>
            {
                EventCallback listeners = OnEventCall;
                if (listeners != null) listeners(eventCode, content, senderId);
            });
        return true;
    }
}
