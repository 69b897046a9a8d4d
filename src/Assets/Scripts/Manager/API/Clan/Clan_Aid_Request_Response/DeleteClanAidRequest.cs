/*
 * Payload deleting the aid aidId, sending the requesting user's id.
 */
namespace Clan
{
    public class DeleteClanAidRequest : ClanBaseRequest
    {
        public DeleteClanAidRequest() : base(ClanRequestType.DELETE_CLAN_AID)
        {
        }

        public string aidId { get; set; }
        public string userId { get; set; }
    }
}
