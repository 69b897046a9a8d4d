/*
 * Declares an EXPAND_CLAN_SIZE request carrying only a user id, and a response that adds no
 * members to its base.
 */
namespace Clan
{
    public class ExpandClanSizeRequest : ClanBaseRequest
    {
        public ExpandClanSizeRequest()
            : base(ClanRequestType.EXPAND_CLAN_SIZE)
        {
        }
        public string userId { get; set; }
    }

    public class ExpandClanSizeResponse : ClanBaseResponse
    {
        public ExpandClanSizeResponse()
        {
        }
    }
}
