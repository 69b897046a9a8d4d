/*
 * Ask reply returning a ClanAid in data plus delayAskMs.
 */
namespace Clan
{
	public class AskClanAidResponse : ClanBaseResponse
	{
		public AskClanAidResponse()
		{
		}

		public ClanAid data;
		public long delayAskMs { get; set; }
	}
}
