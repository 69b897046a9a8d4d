/*
 * Reply to the clan market gold purchase, holding a successAmount integer.
 */
using Clan;

public class BuyGoldClanMarketResponse : ClanBaseResponse
{
    public int successAmount;
}
