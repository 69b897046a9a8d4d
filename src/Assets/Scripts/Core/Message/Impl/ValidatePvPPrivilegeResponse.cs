/*
 * The behaviour reads ok and msg, and releaseTime is not passed to its callback.
 */
namespace BraroTo.Message {
	public class ValidatePvPPrivilegeResponse : BaseResponse {

		public ValidatePvPPrivilegeResponse() {
		}

		public bool ok { get; set; }
		public long releaseTime { get; set; }
		public string msg { get; set; }
		
	}
}
