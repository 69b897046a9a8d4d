/*
 * Requests the all-time tournament top list for a user, sized by TourConst.MAX_TOUR_TOP_ALL_USER,
 * over high-priority HTTP. On success the callback gets the records and the user's rank. On error,
 * null data or non-zero status it gets null and an empty string, so callers should check the list
 * for null. The last caller's callback wins.
 */
using System;
using System.Collections.Generic;
using BraroTo.Data;
using BraroTo.Message.Impl.Tournament;

namespace BraroTo
{
    public class ReadTopAllTournamentBehaviour : RequestBehaviour<ReadTopAllTournamentRequest, ReadTopAllTournamentResponse>
    {
        private Action<List<TournamentAllScore>, string> callback;

        public void ReadTopAll(string userId, Action<List<TournamentAllScore>, string> callback)
        {
            this.callback = callback;
            ReadTopAllTournamentRequest data = new ReadTopAllTournamentRequest();
            data.userId = userId;
            data.size = TourConst.MAX_TOUR_TOP_ALL_USER;

            this.PostRequest(data, MsType.Http, Priority.High);
        }

        public override void OnError(string OnError)
        {
            if (this.callback != null)
            {
                this.callback(null, string.Empty);
            }
        }

        public override void Process(ReadTopAllTournamentResponse data)
        {
            if (this.callback != null)
            {
                // Records are passed through as received, so success with no records can still
                // yield null.
                if (data != null && data.status == 0)
                    this.callback(data.records, data.rank);
                else
                    this.callback(null, string.Empty);
            }
        }
    }
}
