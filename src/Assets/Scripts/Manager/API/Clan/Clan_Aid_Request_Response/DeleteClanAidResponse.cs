/*
 * Delete reply, holding only the inherited status field.
 */
namespace Clan
{
    public class DeleteClanAidResponse : ClanBaseResponse
    {
        public DeleteClanAidResponse()
        {
        }
    }
}
