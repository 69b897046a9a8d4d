/*
 * ValidatePvPPrivilegeBehaviour sets only id, so opId stays null on its requests.
 */
namespace BraroTo.Message {
	public class ValidatePvPPrivilegeRequest : BaseRequest {

		public ValidatePvPPrivilegeRequest() : base(AbiRequestType.VALIDATE_PVP_PRIVILEGE) {
		}

		public string id { get; set; }
		public string opId { get; set; }
	}
}
