/*
 * Pairs a GET_CLAN_MARKET_INFO request holding a user id with a response reporting an integer
 * rerollRemain count.
 */
using UnityEngine;
using Clan;

public class GetClanMarketInfoRequest : ClanBaseRequest
{
    public string userId;
    public GetClanMarketInfoRequest()
        : base(ClanRequestType.GET_CLAN_MARKET_INFO)
    {
    }
}

public class GetClanMarketInfoResponse : ClanBaseResponse
{
    public int rerollRemain;
    public GetClanMarketInfoResponse()
    {
    }
}
