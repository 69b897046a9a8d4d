/*
 * Paged query over the aid requests of clan clanId, using skip and limit.
 */
namespace Clan
{
    public class FetchClanAidRequest : ClanBaseRequest
    {
        public FetchClanAidRequest() : base(ClanRequestType.FETCH_CLAN_AID)
        {
        }

        public int clanId { get; set; }
        public int skip { get; set; }
        public int limit { get; set; }
    }
}
