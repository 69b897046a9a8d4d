/*
 * Posts one PvP history record over HTTP at high priority and reports 0 or -1 to an optional
 * callback. Process treats a null response as failure, so only a non-null response with status 0
 * yields 0.
 */
using System;
using BraroTo.Data;
using BraroTo.Message;
namespace BraroTo
{
    public class StorePvPHistoryBehaviour: RequestBehaviour<StorePvPHistoryRequest, StorePvPHistoryResponse>
    {
        private Action<int> callback;
   
        public void Request(PvPHistory record, Action<int> callback = null) {
            // Each Request overwrites this field, so overlapping calls reach only the latest
            // callback.
            this.callback = callback;
            StorePvPHistoryRequest data = new StorePvPHistoryRequest();
            data.record = record;
            
            this.PostRequest(data, MsType.Http, Priority.High);
        }

        public override void OnError(string OnError) {
            if (this.callback != null) {
                this.callback(-1);
            }
        }

        public override void Process(StorePvPHistoryResponse data) {
            if (this.callback != null) {
                if(data != null && data.status == 0)
                    this.callback(0);
                else
                    this.callback(-1);
            }
        }
    }
}
