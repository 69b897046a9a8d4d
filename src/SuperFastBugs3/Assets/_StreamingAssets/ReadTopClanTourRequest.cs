    /*
     * Data types for two requests, top clan tour and paged clan tour history, plus their responses
     * and the per-user tournament record. Response lists start as empty lists, so when
     * Newtonsoft.Json gets a reply without one of these fields, that field stays an empty list
     * rather than null.
     */
    using System.Collections.Generic;
    using UnityEngine.UI;
    using UnityEngine;
    using DG.Tweening;
    using ABIPlugins;
    using Newtonsoft.Json;
    using Clan;
    using UnityEngine.Events;

public class ReadTopClanTourRequest : ClanBaseRequest
{
    public string userId;
    public int clanId;

    public ReadTopClanTourRequest() : base(ClanRequestType.READ_TOP_CLAN_TOUR)
    {

    }
}

public class ReadTopClanTourResponse : ClanBaseResponse
{
    /// <summary>
    /// These field names match what ClanTourManager and PopupLeaderBoard read from
    /// GAMESTATE.clanTourInfo.
    /// </summary>
    public List<ClanTourRecord> topClan = new List<ClanTourRecord>();
    public List<ClanTourRecordUser> topUser = new List<ClanTourRecordUser>();
    public List<ClanTourRecordUser> topWinStreak = new List<ClanTourRecordUser>();
    public List<ClanTourRecordUser> topMember = new List<ClanTourRecordUser>();
    public ClanTourRecord myClan = new ClanTourRecord();
    public ClanTourRecordUser mine = new ClanTourRecordUser();
}

public class ReadClanTourHistoryRequest : ClanBaseRequest
    {
        public string userId;
        public int clanId;
        /// <summary>
        /// skip and limit page through the history; ReadClanTourHistory sends skip 0 and limit 3.
        /// </summary>
        public int skip;
        public int limit;

        public ReadClanTourHistoryRequest() : base(ClanRequestType.READ_CLAN_TOUR_HISTORY) {

        }
    }

    public class ReadClanTourHistoryResponse : ClanBaseResponse
    {
        public List<ClanTourHistory> clanRecs = new List<ClanTourHistory>();
        /// <summary>
        /// ClanTourManager.CallBack sums gold across entries whose time matches the first one.
        /// </summary>
        public List<ClanTourHistoryUser> userRecs = new List<ClanTourHistoryUser>();
    }
    
    /// <summary>
    /// One user's tournament row, used for the leaderboard lists and for the player's own record.
    /// </summary>
    public class ClanTourRecordUser
    {
        public string userId;
        public string name;
        public int clanId;
        public string clanName;
        public int memberId;
        /// <summary>
        /// ClanTourManager shows winCount and winStreak from the player's own record.
        /// </summary>
        public int winCount;
        public int winStreak;
        public int maxWinStreak;
        public long time;
        public long timeMaxWin;
        public int clanAvatar;
        public int clanAvatarVip;
    }
