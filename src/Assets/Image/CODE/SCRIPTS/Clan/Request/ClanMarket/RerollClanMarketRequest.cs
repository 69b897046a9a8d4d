/*
 * Pairs a REROLL_CLAN_MARKET request holding a user id with a response returning an integer
 * rerollRemain count.
 */
using UnityEngine;
using Clan;

public class RerollClanMarketRequest : ClanBaseRequest
{
    public string userId;
    public RerollClanMarketRequest()
        : base(ClanRequestType.REROLL_CLAN_MARKET)
    {
    }
}

public class RerollClanMarketResponse : ClanBaseResponse
{
    public int rerollRemain;
    public RerollClanMarketResponse()
    {
    }
}
