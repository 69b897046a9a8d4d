/*
 * Runs a chat client on Firebase Realtime Database by polling instead of listening for changes.
 * Connect marks the session online under status/<id>. Each frame Update hands finished reads to
 * their callbacks, and every pollInterval seconds it reads each subscribed channel, the user's
 * private inbox and each friend's status. New messages are found by comparing the sorted keys of a
 * read with the keys seen on the previous read. Keys come from NewKey, so ordinal order matches
 * send order. Friend and request lists live in PlayerPrefs as JSON and load on first use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Firebase.Database;
using JsonFx.Json;
using UnityEngine;

public class ChatHandler : Singleton<ChatHandler>
{
    private const string WorldChannelId = "world";
    private const string CountryChannelPrefix = "country_";
    private const string ClanChannelPrefix = "clan_";
    private const string FriendListKey = "ChatFriendList";
    private const string FriendRequestKey = "ChatFriendRequests";
    /// <summary>
    /// Prefix only: the connected id is appended, so each account on the device keeps its own
    /// last-seen private key.
    /// </summary>
    private const string LastPrivateKey = "ChatLastPrivateKey_";

    public string facebookId = string.Empty;
    /// <summary>
    /// How many of the newest messages a channel delivers when it is first subscribed; older keys
    /// are marked as already seen.
    /// </summary>
    public int historyLength = 30;
    /// <summary>
    /// After each public send, the channel's oldest entries beyond this count are deleted.
    /// </summary>
    public int channelCapacity = 100;
    public int maxFriends = 100;
    /// <summary>
    /// Seconds of unscaled time between polls.
    /// </summary>
    public float pollInterval = 0.2f;

    public ChannelData[] DefaultChannelToJoint;

    public OnGetMessages PublishMessagesDelegate;
    public OnGetPrivateMessages PrivateMessagesDelegate;
    public OnFriendStatusUpdate FriendStatusUpdateDelegate;
    public OnFriendRequestEvent FriendRequestDelegate;

    /// <summary>
    /// Static, so keys stay strictly increasing across every instance.
    /// </summary>
    private static long lastKeyTicks;
    private bool connected;
    private string connectedId;
    /// <summary>
    /// Highest private key already handled, persisted per account. It filters the inbox only on the
    /// first poll after Connect, while privateKeys is still null.
    /// </summary>
    private string lastPrivateKey = string.Empty;
    /// <summary>
    /// Inbox keys seen on the last poll; null until the first inbox read completes.
    /// </summary>
    private HashSet<string> privateKeys;
    private bool replayFriendRequests;
    private float pollTimer;
    private FriendListData friendListData;
    private FriendListData friendRequestData;
    private readonly Dictionary<string, ChannelData> subscribedChannels = new Dictionary<string, ChannelData>();
    /// <summary>
    /// A null value means the channel's first history read has not finished, and polls of that
    /// channel are ignored until it does.
    /// </summary>
    private readonly Dictionary<string, HashSet<string>> channelLastKeys = new Dictionary<string, HashSet<string>>();
    /// <summary>
    /// Last status reported per friend id, so the status delegate fires only on a change.
    /// </summary>
    private readonly Dictionary<string, int> friendStatuses = new Dictionary<string, int>();
    /// <summary>
    /// Each entry pairs an outstanding read with the callback that receives its value.
    /// </summary>
    private readonly List<KeyValuePair<Task<DataSnapshot>, Action<object>>> pendingReads = new List<KeyValuePair<Task<DataSnapshot>, Action<object>>>();

    private ChatUserData Me
    {
        get
        {
            // While connected this uses the id captured by Connect, even if MyId would now return
            // another value.
            ChatUserData me = new ChatUserData(connected ? connectedId : MyId(), MyName());
            me.fbId = facebookId;
            return me;
        }
    }

    public ChannelData ClanChannelInfo
    {
        get
        {
            // No clan id in PlayerPrefs means no clan channel, so callers get null.
            string clanId = PlayerPrefs.GetString("clanId", string.Empty);
            if (string.IsNullOrEmpty(clanId))
            {
                return null;
            }
            return new ChannelData(ClanChannelPrefix + clanId, PlayerPrefs.GetString("ClanName", "Clan"));
        }
    }

    public List<ChatUserData> FriendList
    {
        get { return Friends.friendsList; }
    }

    private FriendListData Friends
    {
        get { return friendListData ?? (friendListData = LoadList(FriendListKey)); }
    }

    private FriendListData FriendRequests
    {
        get { return friendRequestData ?? (friendRequestData = LoadList(FriendRequestKey)); }
    }

    #region Connection

    public void QuickConnect(bool showChatPanel, Action<bool> callback)
    {
        // Connect runs synchronously, so the callback sees connected as true from here on.
        Connect();
        if (showChatPanel && connected && ChatPanelManager.Instance != null)
        {
            ChatPanelManager.Instance.Show();
        }
        if (callback != null)
        {
            callback(connected);
        }
    }

    private void Connect()
    {
        if (connected)
        {
            return;
        }
        // Resets all per-session state. The flag set here makes the next Update replay stored
        // friend requests, and the zeroed timer makes it poll at once.
        connectedId = MyId();
        lastPrivateKey = PlayerPrefs.GetString(LastPrivateKey + connectedId, string.Empty);
        privateKeys = null;
        friendStatuses.Clear();
        replayFriendRequests = true;
        pollTimer = 0f;
        connected = true;
        SetStatus((int)ChatUserState.Online);
    }

    public void Disconnected()
    {
        if (!connected)
        {
            return;
        }
        // The offline status is written with connectedId before the state is dropped. Clearing
        // pendingReads means callbacks of reads still in flight never run.
        SetStatus((int)ChatUserState.Out_Offline);
        connected = false;
        subscribedChannels.Clear();
        channelLastKeys.Clear();
        friendStatuses.Clear();
        pendingReads.Clear();
    }

    private void OnDestroy()
    {
        Disconnected();
    }

    private void SetStatus(int status)
    {
        // The write is not awaited, and its result is never checked.
        Db("status/" + connectedId).SetValueAsync(status);
    }

    #endregion

    #region Channels

    public void SubcribleDefautChannel()
    {
        Connect();
        List<ChannelData> channels = new List<ChannelData>();
        channels.Add(new ChannelData(WorldChannelId, "World"));
        string countryCode = PlayerPrefs.GetString("countryCode", string.Empty);
        // A stored value of "empty" counts as no country. Example: "US" gives id country_us named
        // "US"; no value gives country_unknown named "Country".
        bool hasCountry = !string.IsNullOrEmpty(countryCode) && countryCode != "empty";
        channels.Add(new ChannelData(CountryChannelPrefix + (hasCountry ? countryCode.ToLowerInvariant() : "unknown"), hasCountry ? countryCode.ToUpperInvariant() : "Country"));
        ChannelData clanChannel = ClanChannelInfo;
        if (clanChannel != null)
        {
            channels.Add(clanChannel);
        }
        DefaultChannelToJoint = channels.ToArray();
        for (int i = 0; i < DefaultChannelToJoint.Length; i++)
        {
            // Subscribe skips ids already subscribed, so calling this again does not duplicate
            // channels.
            Subscribe(DefaultChannelToJoint[i]);
        }
    }

    public void UnsubscribeDefaultChannels()
    {
        if (DefaultChannelToJoint == null)
        {
            return;
        }
        for (int i = 0; i < DefaultChannelToJoint.Length; i++)
        {
            UnSubscribeChannel(DefaultChannelToJoint[i]);
        }
    }

    public void UnSubscribeChannel(ChannelData channel)
    {
        if (channel == null)
        {
            return;
        }
        // Removing the id from both maps stops polling, and the callbacks of reads already queued
        // drop their results.
        subscribedChannels.Remove(channel.id);
        channelLastKeys.Remove(channel.id);
    }

    public bool IsPublicChannel(ChannelData channel)
    {
        if (channel == null || string.IsNullOrEmpty(channel.id))
        {
            return false;
        }
        // Any other id is treated as a private conversation whose id is the other user's id.
        return channel.id == WorldChannelId || channel.id.StartsWith(CountryChannelPrefix) || channel.id.StartsWith(ClanChannelPrefix);
    }

    private void Subscribe(ChannelData channel)
    {
        if (subscribedChannels.ContainsKey(channel.id))
        {
            return;
        }
        subscribedChannels[channel.id] = channel;
        // Null marks history as not loaded yet.
        channelLastKeys[channel.id] = null;
        Read("channels/" + channel.id, value =>
        {
            if (!subscribedChannels.ContainsKey(channel.id))
            {
                return;
            }
            List<string> keys = SortedKeys(value);
            // Example: 45 stored keys and historyLength 30 mark the 15 oldest as seen, so the next
            // poll delivers the 30 newest. With 30 or fewer keys, Math.Max gives 0 and every key
            // is delivered.
            channelLastKeys[channel.id] = new HashSet<string>(keys.GetRange(0, Math.Max(0, keys.Count - historyLength)));
        });
    }

    #endregion

    #region Messages

    public void SendChatMessage(ChannelData channel, MessageData message)
    {
        if (IsPublicChannel(channel))
        {
            SendPublishMessage(channel, message);
        }
        else
        {
            SendPrivateMessage(channel, message);
        }
    }

    public void SendPublishMessage(ChannelData channel, MessageData message)
    {
        if (channel == null || message == null)
        {
            return;
        }
        StampMessage(message);
        string path = "channels/" + channel.id;
        Dictionary<string, object> entry = new Dictionary<string, object>();
        entry["sender"] = Me.SenderID;
        entry["message"] = message.ToMessage();
        Db(path + "/" + NewKey()).SetValueAsync(entry);
        // The trim read is issued after the write but is not ordered with it, so it may or may not
        // count the new entry.
        TrimChannel(path);
    }

    public void SendPrivateMessage(ChannelData channel, MessageData message)
    {
        if (channel == null || message == null || string.IsNullOrEmpty(channel.id))
        {
            return;
        }
        StampMessage(message);
        ChatUserData me = Me;
        Dictionary<string, object> entry = new Dictionary<string, object>();
        entry["sender"] = me.SenderID;
        entry["message"] = message.ToMessage();
        // The target channel travels with the entry so the sender's own copy can be filed under
        // the right conversation by ReadChannel.
        entry["channel"] = JsonWriter.Serialize(channel);
        string key = NewKey();
        Db("private/" + channel.id + "/" + key).SetValueAsync(entry);
        // Friend request and unfriend commands go only to the recipient; ordinary messages are
        // also copied under the same key into the sender's inbox. The copy is skipped when
        // messaging oneself, which would write the same path twice.
        bool isControl = message.cmd == MessageCmd.FriendRequest || message.cmd == MessageCmd.UnFriends;
        if (!isControl && channel.id != me.id)
        {
            Db("private/" + me.id + "/" + key).SetValueAsync(entry);
        }
    }

    private void StampMessage(MessageData message)
    {
        if (string.IsNullOrEmpty(message.fbId))
        {
            message.fbId = Me.fbId;
        }
        if (string.IsNullOrEmpty(message.time))
        {
            // Only filled when empty; uses the local clock in a 12-hour format.
            message.time = string.Format("{0:hh:mm:ss tt}", DateTime.Now);
        }
    }

    private void TrimChannel(string path)
    {
        Read(path, value =>
        {
            List<string> keys = SortedKeys(value);
            // Example: 103 keys and a capacity of 100 delete the 3 oldest; at or under capacity
            // nothing is deleted.
            for (int i = 0; i < keys.Count - channelCapacity; i++)
            {
                Db(path + "/" + keys[i]).SetValueAsync(null);
            }
        });
    }

    private void OnPublicMessages(ChannelData channel, object value)
    {
        HashSet<string> lastKeys;
        // Skips results for channels that were unsubscribed or whose history read has not
        // finished.
        if (!subscribedChannels.ContainsKey(channel.id) || !channelLastKeys.TryGetValue(channel.id, out lastKeys) || lastKeys == null)
        {
            return;
        }
        Dictionary<string, object> entries = value as Dictionary<string, object>;
        List<string> keys = SortedKeys(value);
        List<ChatUserData> senders = new List<ChatUserData>();
        List<MessageData> messages = new List<MessageData>();
        for (int i = 0; i < keys.Count; i++)
        {
            if (lastKeys.Contains(keys[i]))
            {
                continue;
            }
            ChatUserData sender;
            MessageData message;
            if (ReadEntry(entries[keys[i]], out sender, out message))
            {
                senders.Add(sender);
                messages.Add(message);
            }
        }
        // The seen set becomes exactly the current keys, so trimmed keys drop out. Entries that
        // failed to parse are also marked seen and are not retried.
        channelLastKeys[channel.id] = new HashSet<string>(keys);
        if (senders.Count == 0 || PublishMessagesDelegate == null)
        {
            return;
        }
        // Each handler gets its own copies of the lists because they are passed by ref, so one
        // handler that changes or replaces them does not affect the next.
        foreach (OnGetMessages handler in PublishMessagesDelegate.GetInvocationList())
        {
            List<ChatUserData> handlerSenders = new List<ChatUserData>(senders);
            List<MessageData> handlerMessages = new List<MessageData>(messages);
            handler(channel, ref handlerSenders, ref handlerMessages);
        }
    }

    private void OnPrivateMessages(object value)
    {
        Dictionary<string, object> entries = value as Dictionary<string, object>;
        List<string> keys = SortedKeys(value);
        for (int i = 0; i < keys.Count; i++)
        {
            // On the first poll after Connect, keys at or before the persisted high-water mark are
            // old. Later polls skip keys present on the previous poll. Fixed-width digit keys make
            // the ordinal comparison a time comparison.
            if (privateKeys != null ? privateKeys.Contains(keys[i]) : string.CompareOrdinal(keys[i], lastPrivateKey) <= 0)
            {
                continue;
            }
            // The mark advances and is saved before parsing, so an unreadable entry is not handled
            // again after a restart.
            if (string.CompareOrdinal(keys[i], lastPrivateKey) > 0) lastPrivateKey = keys[i];
            PlayerPrefs.SetString(LastPrivateKey + connectedId, lastPrivateKey);
            ChatUserData sender;
            MessageData message;
            if (!ReadEntry(entries[keys[i]], out sender, out message))
            {
                continue;
            }
            if (message.cmd == MessageCmd.FriendRequest)
            {
                OnFriendRequestReceived(sender);
            }
            else if (message.cmd == MessageCmd.UnFriends)
            {
                RemoveUser(Friends, sender);
                RemoveUser(FriendRequests, sender);
                SaveLists();
            }
            else
            {
                // An entry from myself is my copy of a sent message, so its conversation comes
                // from the stored channel field; otherwise the conversation is the sender.
                ChannelData channel = IsItMe(sender) ? ReadChannel(entries[keys[i]]) : ChannelData.Parse(sender);
                if (channel != null && PrivateMessagesDelegate != null)
                {
                    PrivateMessagesDelegate(channel, sender, message);
                }
            }
        }
        // Replaces the seen set with every key read, including skipped and unreadable ones.
        privateKeys = new HashSet<string>(keys);
    }

    /// <summary>
    /// Returns false when the entry is not a map, lacks sender or message, fails to parse, or
    /// yields a null message.
    /// </summary>
    private static bool ReadEntry(object entryValue, out ChatUserData sender, out MessageData message)
    {
        sender = null;
        message = null;
        Dictionary<string, object> entry = entryValue as Dictionary<string, object>;
        object senderValue;
        object messageValue;
        if (entry == null || !entry.TryGetValue("sender", out senderValue) || !entry.TryGetValue("message", out messageValue))
        {
            return false;
        }
        try
        {
            sender = ChatUserData.Parse(Convert.ToString(senderValue, CultureInfo.InvariantCulture));
            message = MessageData.Parse(Convert.ToString(messageValue, CultureInfo.InvariantCulture));
        }
        catch (Exception e)
        {
            Debug.LogWarning("ChatHandler: unreadable message " + e.Message);
            return false;
        }
        return message != null;
    }

    private static ChannelData ReadChannel(object entryValue)
    {
        Dictionary<string, object> entry = entryValue as Dictionary<string, object>;
        object channelValue;
        if (entry == null || !entry.TryGetValue("channel", out channelValue))
        {
            return null;
        }
        // The field holds the JsonWriter output written by SendPrivateMessage.
        return JsonReader.Deserialize<ChannelData>(Convert.ToString(channelValue, CultureInfo.InvariantCulture));
    }

    #endregion

    #region Friends

    public bool IsItMe(ChatUserData user)
    {
        // Matches on id alone, while the list lookups use IsSameUser.
        return user != null && string.Equals(user.id, Me.id);
    }

    public bool IsFriend(ChatUserData user)
    {
        return IndexOf(Friends, user) >= 0;
    }

    public bool IsWaitingRequestAccept(ChatUserData user)
    {
        return IndexOf(FriendRequests, user) >= 0;
    }

    /// <summary>
    /// Adds the friend locally without a request; a user already in the list still reports success.
    /// The callback is invoked unconditionally, so it must not be null.
    /// </summary>
    public void AddFriend(ChatUserData friend, Action<bool, string> callback)
    {
        if (friend == null || string.IsNullOrEmpty(friend.id) || IsItMe(friend))
        {
            callback(false, "You can not add yourself as a friend.");
            return;
        }
        if (!IsFriend(friend))
        {
            if (FriendList.Count >= maxFriends)
            {
                callback(false, string.Format("Your friend list is full ({0} friends).", maxFriends));
                return;
            }
            FriendList.Add(friend);
            // Forgets any cached status so the next poll reports this friend's status.
            friendStatuses.Remove(friend.id);
            SaveLists();
        }
        callback(true, string.Empty);
    }

    public void SendFriendRequest(ChannelData channel, string text)
    {
        SendPrivateMessage(channel, new MessageData(MessageCmd.FriendRequest, text));
    }

    /// <summary>
    /// friend must not be null, because friend.id is read below whatever the list checks return.
    /// </summary>
    public void AcceptFriend(ChatUserData friend)
    {
        RemoveUser(FriendRequests, friend);
        if (!IsFriend(friend) && !IsItMe(friend))
        {
            FriendList.Add(friend);
        }
        friendStatuses.Remove(friend.id);
        SaveLists();
    }

    public void DenyFriendRequest(ChatUserData friend)
    {
        RemoveUser(FriendRequests, friend);
        SaveLists();
    }

    public void RemoveFriend(ChatUserData friend)
    {
        if (friend == null)
        {
            return;
        }
        RemoveUser(Friends, friend);
        friendStatuses.Remove(friend.id);
        SaveLists();
        // The UnFriends command makes the other side remove this user from both of its lists.
        SendPrivateMessage(ChannelData.Parse(friend), new MessageData(MessageCmd.UnFriends, string.Empty));
    }

    private void OnFriendRequestReceived(ChatUserData sender)
    {
        // Requests from myself, from friends, or repeated requests are ignored.
        if (IsItMe(sender) || IsFriend(sender) || IsWaitingRequestAccept(sender))
        {
            return;
        }
        FriendRequests.friendsList.Add(sender);
        SaveLists();
        if (FriendRequestDelegate != null)
        {
            FriendRequestDelegate(sender);
        }
    }

    private void OnFriendStatus(ChatUserData friend, object value)
    {
        // A missing status node reads as null and counts as offline.
        int status = value == null ? (int)ChatUserState.Out_Offline : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        int oldStatus;
        // The first report for a friend always fires, because no old status is stored yet.
        if (friendStatuses.TryGetValue(friend.id, out oldStatus) && oldStatus == status)
        {
            return;
        }
        friendStatuses[friend.id] = status;
        if (FriendStatusUpdateDelegate != null)
        {
            FriendStatusUpdateDelegate(new StatusData(friend.SenderID, status));
        }
    }

    private static int IndexOf(FriendListData list, ChatUserData user)
    {
        if (user == null)
        {
            return -1;
        }
        return list.friendsList.FindIndex(item => item.IsSameUser(user));
    }

    private static void RemoveUser(FriendListData list, ChatUserData user)
    {
        int index = IndexOf(list, user);
        if (index >= 0)
        {
            list.friendsList.RemoveAt(index);
        }
    }

    /// <summary>
    /// Falls back to an empty list when the key is missing, the JSON fails to parse, or the list
    /// inside it is null.
    /// </summary>
    private static FriendListData LoadList(string key)
    {
        string json = PlayerPrefs.GetString(key, string.Empty);
        if (!string.IsNullOrEmpty(json))
        {
            try
            {
                FriendListData data = Newtonsoft.Json.JsonConvert.DeserializeObject<FriendListData>(json);
                if (data != null && data.friendsList != null)
                {
                    return data;
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("ChatHandler: bad friend list " + e.Message);
            }
        }
        return new FriendListData();
    }

    private void SaveLists()
    {
        // Both lists are written on every call, whichever one changed.
        PlayerPrefs.SetString(FriendListKey, Newtonsoft.Json.JsonConvert.SerializeObject(Friends));
        PlayerPrefs.SetString(FriendRequestKey, Newtonsoft.Json.JsonConvert.SerializeObject(FriendRequests));
        PlayerPrefs.Save();
    }

    #endregion

    #region Polling

    private void Update()
    {
        // Finished reads are delivered every frame, even while not connected.
        ProcessReads();
        if (!connected)
        {
            return;
        }
        if (replayFriendRequests)
        {
            replayFriendRequests = false;
            // Replays once per Connect from a copy, so handlers may change the list. The flag is
            // cleared even when no delegate is set, so that session's replay is then lost.
            List<ChatUserData> requests = new List<ChatUserData>(FriendRequests.friendsList);
            for (int i = 0; i < requests.Count && FriendRequestDelegate != null; i++)
            {
                FriendRequestDelegate(requests[i]);
            }
        }
        // Unscaled time keeps polling while the game's time scale is zero. Example: 0.2 seconds
        // gives about five polls a second.
        pollTimer -= Time.unscaledDeltaTime;
        if (pollTimer > 0f)
        {
            return;
        }
        pollTimer = pollInterval;
        Poll();
    }

    private void Poll()
    {
        // The loops copy the collections because a callback can run inside Read and change them.
        // Each lambda captures its own local copy of the loop item.
        foreach (ChannelData channel in new List<ChannelData>(subscribedChannels.Values))
        {
            ChannelData target = channel;
            Read("channels/" + target.id, value => OnPublicMessages(target, value));
        }
        Read("private/" + connectedId, OnPrivateMessages);
        foreach (ChatUserData friend in new List<ChatUserData>(FriendList))
        {
            ChatUserData target = friend;
            Read("status/" + target.id, value => OnFriendStatus(target, value));
        }
    }

    private void Read(string path, Action<object> onValue)
    {
        // The callback can run before this returns if the task has already completed.
        pendingReads.Add(new KeyValuePair<Task<DataSnapshot>, Action<object>>(Db(path).GetValueAsync(), onValue));
        ProcessReads();
    }

    private void ProcessReads()
    {
        // Finished entries are removed in place, and i is stepped back so the next entry is not
        // skipped. Failed or canceled reads are logged and dropped.
        for (int i = 0; i < pendingReads.Count; i++)
        {
            Task<DataSnapshot> task = pendingReads[i].Key;
            if (!task.IsCompleted)
            {
                continue;
            }
            Action<object> onValue = pendingReads[i].Value;
            pendingReads.RemoveAt(i);
            i--;
            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.LogWarning("ChatHandler: read failed " + task.Exception);
                continue;
            }
            // The callback gets the raw snapshot value: a dictionary for an object node, or null
            // for an empty path.
            onValue(task.Result.Value);
        }
    }

    #endregion

    private static DatabaseReference Db(string path)
    {
        // Every path the chat uses sits under the chat/ node.
        return FirebaseDatabase.DefaultInstance.GetReference("chat/" + path);
    }

    private static List<string> SortedKeys(object value)
    {
        List<string> keys = new List<string>();
        Dictionary<string, object> entries = value as Dictionary<string, object>;
        if (entries != null)
        {
            keys.AddRange(entries.Keys);
            // Values that are not maps give an empty list. With NewKey's format, ordinal order is
            // chronological.
            keys.Sort(string.CompareOrdinal);
        }
        return keys;
    }

    private static string NewKey()
    {
        // The lock makes the read-modify-write of the static field atomic across threads.
        lock (typeof(ChatHandler))
        {
            // Example: two calls within one tick T return T and T+1, and the key never goes
            // backwards when the clock does. D19 pads to long's full width of 19 digits, so string
            // order equals numeric order.
            lastKeyTicks = Math.Max(DateTime.UtcNow.Ticks, lastKeyTicks + 1);
            return lastKeyTicks.ToString("D19", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Takes the game's user id first, then the stored currentID, and last a GUID stored under
    /// ChatUserId, which keeps the id stable across launches.
    /// </summary>
    private static string MyId()
    {
        if (!string.IsNullOrEmpty(GAMESTATE.user_id))
        {
            return GAMESTATE.user_id;
        }
        string id = PlayerPrefs.GetString("currentID", string.Empty);
        if (string.IsNullOrEmpty(id))
        {
            id = PlayerPrefs.GetString("ChatUserId", string.Empty);
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString("N");
                PlayerPrefs.SetString("ChatUserId", id);
            }
        }
        return id;
    }

    private static string MyName()
    {
        if (!string.IsNullOrEmpty(GAMESTATE.name))
        {
            return GAMESTATE.name;
        }
        // "Guest" is used when neither source has a name.
        return PlayerPrefs.GetString("NameUser", "Guest");
    }
}
