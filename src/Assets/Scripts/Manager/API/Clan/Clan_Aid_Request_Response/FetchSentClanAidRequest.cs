/*
 * Paged query over aid requests sent by userId, using skip and limit.
 */
namespace Clan
{
    public class FetchSentClanAidRequest : ClanBaseRequest
    {
        public FetchSentClanAidRequest() : base(ClanRequestType.FETCH_SENT_CLAN_AID)
        {
        }

        public string userId { get; set; }
        public int skip { get; set; }
        public int limit { get; set; }
    }
}
