// Stand-in for PUN classic's RoomOptions, TypedLobby and RaiseEventOptions (LoadBalancing option types).
using ExitGames.Client.Photon;

public class RoomOptions
{
    public byte MaxPlayers;
    public int PlayerTtl;
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby = new string[0];
    public bool IsVisible { get; set; } = true;
    public bool PublishUserId { get; set; }

    public Hashtable customRoomProperties
    {
        get { return CustomRoomProperties; }
        set { CustomRoomProperties = value; }
    }
}

public class TypedLobby
{
    public string Name;
    public LobbyType Type;

    public static readonly TypedLobby Default = new TypedLobby();

    /// <summary>
    /// PUN's parameterless TypedLobby constructor is public; in this stub it is internal, so
    /// outside code must pass a name and a type.
    /// </summary>
    internal TypedLobby() : this(string.Empty, LobbyType.Default) { }

    public TypedLobby(string name, LobbyType type)
    {
        Name = name;
        Type = type;
    }

    internal bool IsDefault { get { return Type == LobbyType.Default && string.IsNullOrEmpty(Name); } }

    internal bool SameAs(TypedLobby other)
    {
        if (other == null) return IsDefault;
        if (IsDefault || other.IsDefault) return IsDefault && other.IsDefault;
        return Name == other.Name && Type == other.Type;
    }
}

public class RaiseEventOptions
{
    public static readonly RaiseEventOptions Default = new RaiseEventOptions();

    public ReceiverGroup Receivers;
    public int[] TargetActors;
}
