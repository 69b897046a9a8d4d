// Stand-in for PUN classic's RoomInfo and Room: rooms held locally by PhotonNetwork, with their custom properties.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class RoomInfo
{
    internal string name;
    internal byte maxPlayers;
    internal bool isOpen = true;
    internal bool isVisible = true;
    internal int playerTtl;
    internal TypedLobby lobby;
    internal string[] propertiesListedInLobby = new string[0];
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int masterClientId;
    internal int lastActorId;
    internal float nextPlacement;
    readonly Hashtable customProperties = new Hashtable();

    public Hashtable CustomProperties { get { return customProperties; } }

    public int PlayerCount { get { return players.Count; } }

    internal bool IsFull { get { return maxPlayers > 0 && players.Count >= maxPlayers; } }

    internal static Hashtable StringKeys(Hashtable source)
    {
        var result = new Hashtable();
        if (source == null) return result;
        foreach (KeyValuePair<object, object> pair in source)
            if (pair.Key is string) result[pair.Key] = pair.Value;
        return result;
    }

    internal static void Merge(Hashtable target, Hashtable changes)
    {
        foreach (KeyValuePair<object, object> pair in changes)
        {
            if (pair.Value == null) target.Remove(pair.Key);
            else target[pair.Key] = pair.Value;
        }
    }
}

public class Room : RoomInfo
{
    internal Room(string roomName, RoomOptions options, TypedLobby typedLobby)
    {
        name = roomName;
        lobby = typedLobby ?? TypedLobby.Default;
        if (options == null) return;
        maxPlayers = options.MaxPlayers;
        isVisible = options.IsVisible;
        playerTtl = options.PlayerTtl;
        propertiesListedInLobby = options.CustomRoomPropertiesForLobby ?? new string[0];
        Merge(CustomProperties, StringKeys(options.CustomRoomProperties));
    }

    public bool IsOpen
    {
        get { return isOpen; }
        // PUN sends a changed IsOpen to the server and warns when this is not the joined room;
        // this stub only sets the local field.
        set { isOpen = value; }
    }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        if (propertiesToSet == null) return;
        Hashtable changes = StringKeys(propertiesToSet);
        Merge(CustomProperties, changes);
        // In PUN the new properties go to the server, and OnPhotonCustomRoomPropertiesChanged
        // comes back from it; here the merge is local and the callback is only queued for the
        // joined room.
        if (PhotonNetwork.room == this)
            PhotonNetwork.Enqueue(() => PhotonHandler.SendMonoMessage("OnPhotonCustomRoomPropertiesChanged", changes));
    }

    internal bool MatchesLobbyProperties(Hashtable expected)
    {
        if (expected == null) return true;
        foreach (KeyValuePair<object, object> pair in expected)
        {
            if (!(pair.Key is string key) || System.Array.IndexOf(propertiesListedInLobby, key) < 0) return false;
            if (!Equals(CustomProperties[key], pair.Value)) return false;
        }
        return true;
    }
}
