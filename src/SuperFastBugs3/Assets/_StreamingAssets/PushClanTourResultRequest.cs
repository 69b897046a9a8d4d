    /*
     * Request and response types for pushing a clan tour result. The constructor tags the request
     * as PUSH_CLAN_TOUR_RESULT, and the response adds no fields.
     */
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using ABIPlugins;
    using Newtonsoft.Json;
    using Clan;
    using UnityEngine.Events;

public class PushClanTourResultRequest : ClanBaseRequest
{
    public string userId;
    public bool win;
    /// <summary>
    /// Holds the int key taken from GAMESTATE.keyGamePlay.
    /// </summary>
    public int key;

    public PushClanTourResultRequest() : base(ClanRequestType.PUSH_CLAN_TOUR_RESULT)
    {
        
    }
}

public class PushClanTourResultResponse : ClanBaseResponse
{

}
