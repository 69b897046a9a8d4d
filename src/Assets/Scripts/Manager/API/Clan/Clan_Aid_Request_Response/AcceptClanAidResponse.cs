/*
 * Accept reply with a point field and a delayAcceptMs value.
 */
namespace Clan
{
	public class AcceptClanAidResponse : ClanBaseResponse
	{
		public AcceptClanAidResponse()
		{
		}

		public int point;
		public long delayAcceptMs { get; set; }
	}
}
