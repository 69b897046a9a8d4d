// Stand-in for PUN classic's ClientState and DisconnectCause enums.
public enum ClientState
{
    PeerCreated,
    Joining,
    Joined,
    Leaving,
    ConnectingToMasterserver,
    Disconnected,
    ConnectedToMaster,
    JoinedLobby
}

public enum DisconnectCause
{
}
