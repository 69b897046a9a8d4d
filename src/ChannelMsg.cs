/*
 * Holds one channel message: its sender, its text and an integer id.
 */
namespace Clan
{
	public class ChannelMsg
	{
		public string Sender { get; set; }

		public string Message { get; set; }

		public int MsgId { get; set; }
	}
}
