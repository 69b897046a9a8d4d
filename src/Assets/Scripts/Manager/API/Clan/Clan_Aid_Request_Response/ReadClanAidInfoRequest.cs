/*
 * Payload reading the user's aid timing info by userId.
 */
namespace Clan
{
    public class ReadClanAidInfoRequest : ClanBaseRequest
    {
        public ReadClanAidInfoRequest() : base(ClanRequestType.READ_CLAN_AID_INFO)
        {
        }

        public string userId { get; set; }
    }
}
