/*
 * Submits a user's score for one tournament round, identified by date and start, for the current
 * league. The top-list size is TourConst.MAX_TOUR_TOP_USER. The callback gets the updated detail
 * only when status is 0 and a detail is present. Errors, failures and a missing detail all give
 * null.
 */
using System;
using BraroTo.Data;
using BraroTo.Message.Impl.Tournament;

namespace BraroTo
{
    public class UpdateTopTournamentBehaviour : RequestBehaviour<UpdateTopTournamentRequest, UpdateTopTournamentResponse>
    {
        private Action<TournamentDetail> callback;

        public void UpdateTournament(string date, string start, TournamentUserScore score, Action<TournamentDetail> callback)
        {
            this.callback = callback;
            UpdateTopTournamentRequest data = new UpdateTopTournamentRequest();
            data.score = score;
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

        public override void Process(UpdateTopTournamentResponse data)
        {
            if (this.callback != null)
            {
                if (data != null && data.status == 0 && data.detail != null)
                    this.callback(data.detail);
                else
                    this.callback(null);
            }
        }
    }
}
