// Stand-in for PUN classic's PhotonPlayer: the local player or a matchmade one, with custom properties that are kept and
// reported to the room.
using System;
using ExitGames.Client.Photon;

/// <summary>
/// Unlike PUN's PhotonPlayer, exposes no ID, NickName or IsLocal; the actor number stays internal.
/// </summary>
public class PhotonPlayer
{
    internal int actorId = -1;
    readonly Hashtable customProperties = new Hashtable();
    readonly string assignedUserId = Guid.NewGuid().ToString();

    public Hashtable CustomProperties { get { return customProperties; } }

    public bool IsMasterClient
    {
        get { return PhotonNetwork.room != null && PhotonNetwork.room.players.Contains(this) && PhotonNetwork.room.masterClientId == actorId; }
    }

    public string userId { get { return assignedUserId; } }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        if (propertiesToSet == null) return;
        Hashtable changes = RoomInfo.StringKeys(propertiesToSet);
        bool loadedBefore = PhotonNetwork.HasLoadedMatch(this);
        RoomInfo.Merge(customProperties, changes);
        Room room = PhotonNetwork.room;
        if (room != null && room.players.Contains(this))
            PhotonNetwork.Enqueue(() => PhotonHandler.SendMonoMessage("OnPhotonPlayerPropertiesChanged", (object)new object[] { this, changes }));
        if (this == PhotonNetwork.player && !loadedBefore && PhotonNetwork.HasLoadedMatch(this)) PhotonNetwork.OthersReportMatchLoaded(changes);
    }
}
