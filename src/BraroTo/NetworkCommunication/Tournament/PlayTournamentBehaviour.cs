/*
 * Posts a high-priority HTTP request to play a tournament round, identified by date and start,
 * with a gold amount and the current ItemManager.tournamentLeague. The stored callback gets true
 * only for a non-null response with status 0, and false on error. A new Play call before the reply
 * replaces the callback.
 */
using System;
using BraroTo.Message.Impl.Tournament;

namespace BraroTo
{
    public class PlayTournamentBehaviour : RequestBehaviour<PlayTournamentRequest, PlayTournamentResponse>
    {
        private Action<bool> callback;

        public void Play(string date, string start, int gold, Action<bool> callback)
        {
            this.callback = callback;
            PlayTournamentRequest data = new PlayTournamentRequest();
            data.date = date;
            data.start = start;
            data.gold = gold;
            data.league = ItemManager.tournamentLeague;

            this.PostRequest(data, MsType.Http, Priority.High);
        }

        /// <summary>
        /// Reports failure to the caller without calling the base OnError.
        /// </summary>
        public override void OnError(string OnError)
        {
            if (this.callback != null)
            {
                this.callback(false);
            }
        }

        public override void Process(PlayTournamentResponse data)
        {
            if (this.callback != null)
            {
                this.callback(data != null && data.status == 0);
            }
        }
    }
}
