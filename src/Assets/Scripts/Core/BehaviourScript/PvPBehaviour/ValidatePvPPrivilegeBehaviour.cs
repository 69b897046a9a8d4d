/*
 * Sends a player id for a PvP privilege check over HTTP at high priority and reports a flag and a
 * message to an optional callback.
 */
using System;
using BraroTo.Data;
using BraroTo.Message.Impl.PvPBalance;
using BraroTo.Message;
using UnityEngine;

namespace BraroTo {
	public class ValidatePvPPrivilegeBehaviour : RequestBehaviour<ValidatePvPPrivilegeRequest, ValidatePvPPrivilegeResponse> {
		private Action<bool, string> callback;

		public void Request(string id, Action<bool, string> callback = null) {
			this.callback = callback;

			ValidatePvPPrivilegeRequest data = new ValidatePvPPrivilegeRequest();
			data.id = id;

			this.PostRequest(data, MsType.Http, Priority.High);
		}

		public override void OnError(string OnError) {
			if (this.callback != null) {
				this.callback(false, OnError);
			}
		}

		public override void Process(ValidatePvPPrivilegeResponse data) {
			if (this.callback != null) {
				// There are three outcomes. Status 0 with ok gives true and an empty string, and
				// status 0 without ok gives false with the server's msg. A null response or a
				// nonzero status gives false with a fixed text, while OnError passes its own error
				// text through.
				if(data != null && data.status == 0) {
					if(data.ok)
						this.callback(true, String.Empty);
					else
						this.callback(false, data.msg);
				}
				else
					this.callback(false, "Server unkown errors");
			}
		}
	}
}
