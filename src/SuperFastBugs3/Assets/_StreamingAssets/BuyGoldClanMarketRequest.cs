/*
 * Request for the BUY_GOLD_CLAN_MARKET clan call, with a user id and an amount.
 */
using Clan;

public class BuyGoldClanMarketRequest : ClanBaseRequest
{
    public string userId;
    public int amount;

    public BuyGoldClanMarketRequest() : base(ClanRequestType.BUY_GOLD_CLAN_MARKET)
    {
    }
}
