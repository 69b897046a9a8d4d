/*
 * Requests the top PvP arena records for a user over HTTP at high priority, always asking for 40
 * entries. On status 0 the callback receives the record list and the rank string. On a nonzero
 * status or an error it receives two nulls, so callers must check for null before using either.
 */
using System;
using System.Collections.Generic;
using BraroTo.Data;
using BraroTo.Message.Impl.PvPBalance;

namespace BraroTo
{
    public class ReadTopPvPArenaBehaviour : RequestBehaviour<ReadTopPvPArenaRequest, ReadTopPvPArenaResponse>
    {
        private Action<List<PvPArenaRecord>, string> callback;
        
        public void Request(string userId, Action<List<PvPArenaRecord>, string> callback = null)
        {
            
            this.callback = callback;
            ReadTopPvPArenaRequest data = new ReadTopPvPArenaRequest();
            data.userId = userId;
            data.size = 40;
            this.PostRequest(data, MsType.Http, Priority.High);
        }

        public override void OnError(string OnError)
        {
            // The base error handling runs before the callback.
            base.OnError(OnError);
            if (this.callback != null)
                this.callback(null, null);
        }

        public override void Process(ReadTopPvPArenaResponse data)
        {
            if (this.callback != null)
            {
                if (data.status == 0)
                    this.callback(data.records, data.rank);
                else
                    this.callback(null, null);
            }
        }
    }
}
