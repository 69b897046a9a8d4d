/*
 * Defines the leaderboard, PvP leaderboard, save game and device-to-social link message types. The
 * first group lives in BraroTo.Message.Impl. The versioned save and load types and the link types
 * sit in the global namespace after it and reach BaseRequest and DeviceType through the file's
 * using directives. Versioned saves send a SavedDataVersioned with an id, string data and a
 * version, and the response reports a version, an accepted flag and data.
 */
using System.Collections.Generic;
using BraroTo.Data;
using BraroTo.Message;

namespace BraroTo.Message.Impl
{
    /// <summary>
    /// Carries the player's id and a list of friend ids.
    /// </summary>
    public class QueryLeaderboardFriendRequest : BaseRequest
    {
        public QueryLeaderboardFriendRequest() : base(AbiRequestType.QUERY_LEADERBOARD_FRIEND) { }

        public string id { get; set; }
        public List<string> fId { get; set; }
    }

    public class QueryLeaderboardRequest: BaseRequest {
        public QueryLeaderboardRequest() : base(AbiRequestType.QUERY_LEADERBOARD) { }

        public string id { get; set; }
        public bool global { get; set; }
        public string idCountry { get; set; }
        public int size { get; set; }
    }

    public class QueryLeaderboardResponse: BaseResponse {
        public QueryLeaderboardResponse() {}

        public List<UserScore> records { get; set; }
        public string rank { get; set; }
        /// <summary>
        /// This is a public field, while every other member in these types is an auto-property.
        /// </summary>
        public UserScore mine;
    }

    public class QueryPvPLeaderboardRequest : BaseRequest
    {
        public QueryPvPLeaderboardRequest() : base(AbiRequestType.QUERY_PVP_LEADERBOARD) { }

        public string userId { get; set; }
        public bool global { get; set; }
        public PvPBadge badge { get; set; }
        public int size { get; set; }
    }

    public class QueryPvPLeaderboardResponse : BaseResponse
    {
        public QueryPvPLeaderboardResponse() {}

        public List<PvPUserScore> records { get; set; }
        public string rank { get; set; }
    }

    /// <summary>
    /// Wraps a SavedData object with the sender's device type.
    /// </summary>
    public class SaveGameRequest : BaseRequest
    {
        public SaveGameRequest() : base(AbiRequestType.SAVE_GAME) { }

        public SavedData data { get; set; }
        public DeviceType deviceType { get; set; }
    }

    public class SaveGameResponse : BaseResponse
    {
        public SaveGameResponse() { }
    }
}

public class SavedDataVersioned
{
    public SavedDataVersioned() { }

    public string id { get; set; }
    public string data { get; set; }
    public int version { get; set; }
}

public class SaveGameVersionedRequest : BaseRequest
{
    public SaveGameVersionedRequest() : base(AbiRequestType.SAVE_GAME_VERSIONED) { }

    public SavedDataVersioned data { get; set; }
    public DeviceType deviceType { get; set; }
}

/// <summary>
/// Same shape as SaveGameVersionedRequest; only the request type differs.
/// </summary>
public class SaveGameVersionedBatchRequest : BaseRequest
{
    public SaveGameVersionedBatchRequest() : base(AbiRequestType.SAVE_GAME_VERSIONED_BATCH) { }

    public SavedDataVersioned data { get; set; }
    public DeviceType deviceType { get; set; }
}

public class SaveGameVersionedResponse : BaseResponse
{
    public SaveGameVersionedResponse() { }
    public int version { get; set; }
    public bool accepted { get; set; }
    public string data { get; set; }
}

/// <summary>
/// Sends the id, device type and a version number, and the response returns the stored data and an
/// outdated flag.
/// </summary>
public class LoadGameVersionedRequest : BaseRequest
{
    public LoadGameVersionedRequest() : base(AbiRequestType.LOAD_GAME_VERSIONED) { }

    public string id { get; set; }
    public DeviceType deviceType { get; set; }
    public int version { get; set; }
}

public class LoadGameVersionedResponse : BaseResponse
{
    public LoadGameVersionedResponse() { }

    public SavedDataVersioned data { get; set; }
    public bool outdated { get; set; }
}

/// <summary>
/// Sends a device id with three social account ids, and the response echoes all four plus an accept
/// flag.
/// </summary>
public class LinkDeviceToSocialRequest : BaseRequest
{
    public LinkDeviceToSocialRequest() : base(AbiRequestType.LINK_DEVICE_TO_SOCIAL) { }

    public string deviceId { get; set; }
    public string fb { get; set; }
    public string gmail { get; set; }
    public string gameCenter { get; set; }
}

public class LinkDeviceToSocialResponse : BaseResponse
{
    public LinkDeviceToSocialResponse() { }

    public bool accept { get; set; }
    public string deviceId { get; set; }
    public string fb { get; set; }
    public string gmail { get; set; }
    public string gameCenter { get; set; }
}
