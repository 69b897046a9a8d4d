/*
 * Posts one PvP arena record over HTTP at high priority and reports the outcome to an optional
 * callback. The callback gets 0 when the response status is 0, and -1 for any other status or an
 * error.
 */
using System;
using BraroTo.Message.Impl.PvPBalance;
using BraroTo.Data;
using UnityEngine;

namespace BraroTo {
    public class PushPvPArenaBehaviour : RequestBehaviour<PushPvPArenaRequest, PushPvPArenaResponse> {
        private Action<int> callback;
        public void Request(PvPArenaRecord record, Action<int> callback = null) {
            // The callback is held in a field, so a second Request before the first completes
            // replaces it, and only the newer callback gets either result.
            this.callback = callback;
            PushPvPArenaRequest data = new PushPvPArenaRequest();
            data.record = record;
            this.PostRequest(data, MsType.Http, Priority.High);
        }

        public override void OnError(string OnError) {
            if (this.callback != null) {
                this.callback(-1);
            }
        }

        public override void Process(PushPvPArenaResponse data) {
            if (this.callback != null) {
                if (data.status == 0)
                    this.callback(0);
                else
                    this.callback(-1);
            }
        }
    }
}
