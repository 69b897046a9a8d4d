    /*
     * Request and response types for reading the tournament config; the request carries only its
     * type tag.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using ABIPlugins;
    using Newtonsoft.Json;
    using Clan;
    using UnityEngine.Events;

public class ReadClanTourConfigRequest : ClanBaseRequest
{
    public ReadClanTourConfigRequest() : base(ClanRequestType.READ_CLAN_TOUR_CONFIG)
    {
        
    }
}

public class ReadClanTourConfigResponse : ClanBaseResponse
{
    public bool enable;
    /// <summary>
    /// ontime makes ClanTourManager count to tillEndMs; otherwise it counts to tillNextMs.
    /// </summary>
    public bool ontime;
    public long tillEndMs;
    public long tillNextMs;
    public long latestTime;
    /// <summary>
    /// Gold needed to play a match; it is also used as the bet.
    /// </summary>
    public int goldCost;
}
