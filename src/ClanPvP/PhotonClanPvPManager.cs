/*
 * Thin wrapper over Photon PUN for clan PvP rooms. It connects with a versioned game setting,
 * joins a named lobby, creates hidden rooms and joins them by name, and exposes the player list,
 * room list, player count and master-client flag. Most Photon callbacks only log or are empty, and
 * a failed room join hides ClanPvPChat's waiting state.
 */
using System.Collections;
using System.Diagnostics;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PhotonClanPvPManager : Photon.PunBehaviour
{
    private int maxPlayer;

    private string[] playerProperties = new string[] { "name", "userID", "clanID" };
    private string[] roomProperties = new string[] { "masterName", "masterID", "started" };
    public bool isConnected()
    {
        return PhotonNetwork.connected && !PhotonNetwork.offlineMode;
    }
    /// <summary>
    /// Prefixes the version with "1.", so "5" becomes the game version "1.5"; Photon only matches
    /// clients that use the same game version string.
    /// </summary>
    public void ConnectUsingSettings(string version )
    {
        // Skipped while already connected, so repeated calls do not reconnect.
        if (!PhotonNetwork.connected)
        {
            PhotonNetwork.ConnectUsingSettings("1."+ version);

        }
    }
    public void JoinToLobby(string lobbyName)
    {
        TypedLobby typedLobby = new TypedLobby(lobbyName, LobbyType.Default);
        PhotonNetwork.JoinLobby(typedLobby);
    }
    public void DisConected()
    {
        PhotonNetwork.Disconnect();
    }

    public void SetPlayerCustomProperties( Hashtable properties)
    {
        PhotonNetwork.player.SetCustomProperties(properties);
    }
    public PhotonPlayer[] GetListPlayer()
    {
        return PhotonNetwork.playerList;
    }

    public bool IsMasterUser()
    {
        return PhotonNetwork.player.IsMasterClient;
    }
    public RoomInfo[] GetListRoom()
    {
        return PhotonNetwork.GetRoomList();
    }
    /// <summary>
    /// Does nothing when not connected. The room is created hidden, so it never appears in lobby
    /// room lists and others must join by its exact name. A PlayerTtl of 10000 ms keeps a dropped
    /// player's slot for ten seconds, and PublishUserId shares each player's user id with the
    /// others in the room.
    /// </summary>
    public void CreatRoom(string roomName,Hashtable roomProperties , int maxPlayer = 2)
    {
        if (PhotonNetwork.connected)
        {
            RoomOptions roomOptions = new RoomOptions();
            roomOptions.MaxPlayers = (byte)maxPlayer;
            roomOptions.PlayerTtl = 10000;
            roomOptions.customRoomProperties = roomProperties;
            roomOptions.PublishUserId = true;
            roomOptions.IsVisible = false;
            PhotonNetwork.CreateRoom(roomName, roomOptions, null);
        }
    }
    public void JoinRoom(string name)
    {
        // Joining is attempted only while the client state is JoinedLobby; in any other state the
        // call is dropped without notice.
        if (PhotonNetwork.connectionStateDetailed == ClientState.JoinedLobby)
        {
            PhotonNetwork.JoinRoom(name);
        }
    }
    public int TotalUserInRoom()
    {
        // Valid only while the client is inside a room.
        return PhotonNetwork.room.PlayerCount;
    }
    public override void OnReceivedRoomListUpdate()
    {
        base.OnReceivedRoomListUpdate();
    }
    public override void OnConnectedToMaster()
    {
    }
    public override void OnConnectedToPhoton()
    {
        Debug.Log("================= Connected To Photon");
    }
    public override void OnDisconnectedFromPhoton()
    {
        Debug.Log("================= Disconnected To Photon");
    }

    public override void OnJoinedLobby()
    {
        Debug.Log("================= On Joined Lobby" + PhotonNetwork.lobby.Name);
    }

    public override void OnJoinedRoom()
    {
        Debug.Log("================= OnjoinRoom");
    }

    public void OnCreatedRoom()
    {
        UnityEngine.Debug.Log("Creat room");
    }

    /// <summary>
    /// Hides ClanPvPChat's waiting state so the UI is not left waiting after a join fails.
    /// </summary>
    public void OnPhotonJoinRoomFailed()
    {
        Debug.Log("=================Failed OnjoinRoom");
        Singleton<ClanPvPChat>.Instance.HideWaiting();
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
    }

    public override void OnPhotonMaxCccuReached()
    {
        Debug.Log("Server is overload");
    }

    public override void OnPhotonPlayerActivityChanged(PhotonPlayer otherPlayer)
    {
    }

    public override void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
    }
}
