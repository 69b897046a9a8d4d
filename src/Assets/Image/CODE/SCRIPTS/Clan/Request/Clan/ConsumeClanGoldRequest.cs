/*
 * Declares a request tagged CONSUME_CLAN_GOLD through the base constructor, carrying a user id and
 * an integer price, plus a response that adds no members.
 */
namespace Clan
{
    public class ConsumeClanGoldRequest : ClanBaseRequest
    {
        public ConsumeClanGoldRequest()
            : base(ClanRequestType.CONSUME_CLAN_GOLD)
        {
        }
        public string userId { get; set; }
        public int price { get; set; }
    }

    public class ConsumeClanGoldResponse : ClanBaseResponse
    {
        public ConsumeClanGoldResponse()
        {
        }
    }
}
