/// <summary>
/// Chat channel keyed by id with a display name and an optional Facebook id. Parse builds one from
/// a chat user, and two channels match when their ids are equal.
/// </summary>
public class ChannelData
{
    public string id;
    public string channelName;
    public string fbId;

    public ChannelData() { }

    public ChannelData(string id, string channelName)
    {
        this.id = id;
        this.channelName = channelName;
    }

    public static ChannelData Parse(ChatUserData user)
    {
        ChannelData channel = new ChannelData(user.id, user.Nickname);
        channel.fbId = user.fbId;
        return channel;
    }

    public bool IsSameChannel(ChannelData other)
    {
        return other != null && string.Equals(id, other.id);
    }
}
