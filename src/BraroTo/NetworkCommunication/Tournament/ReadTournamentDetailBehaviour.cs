/*
 * Fetches the details of one tournament round, identified by date and start, for the current
 * league. The size is TourConst.MAX_TOUR_TOP_USER, sent over high-priority HTTP. The callback gets
 * the detail on status 0 and null otherwise, including on network error. Only the latest callback
 * is kept, so a second ReadConfig before the reply takes over the earlier one.
 */
using System;
using BraroTo.Data;
using BraroTo.Message.Impl.Tournament;

namespace BraroTo
{
    public class ReadTournamentDetailBehaviour : RequestBehaviour<ReadTournamentDetailRequest, ReadTournamentDetailResponse>
    {
        private Action<TournamentDetail> callback;

        public void ReadConfig(string date, string start, Action<TournamentDetail> callback)
        {
            this.callback = callback;
            ReadTournamentDetailRequest data = new ReadTournamentDetailRequest();
            data.date = date;
            data.start = start;
            data.size = TourConst.MAX_TOUR_TOP_USER;
            data.league = ItemManager.tournamentLeague;

            this.PostRequest(data, MsType.Http, Priority.High);
        }

        public override void OnError(string OnError)
        {
            if (this.callback != null)
            {
                this.callback(null);
            }
        }

        public override void Process(ReadTournamentDetailResponse data)
        {
            if (this.callback != null)
            {
                // On success detail is passed as received, so null here does not by itself mean
                // failure.
                if (data != null && data.status == 0)
                    this.callback(data.detail);
                else
                    this.callback(null);
            }
        }
    }
}
