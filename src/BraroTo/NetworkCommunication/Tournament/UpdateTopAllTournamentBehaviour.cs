/*
 * Submits a user's all-time tournament score over high-priority HTTP. The callback takes no
 * arguments and runs on both error and any response. It therefore only signals completion, not
 * success. Only the latest callback is kept.
 */
using System;
using BraroTo.Data;
using BraroTo.Message.Impl.Tournament;

namespace BraroTo
{
    public class UpdateTopAllTournamentBehaviour : RequestBehaviour<UpdateTopAllTournamentRequest, UpdateTopAllTournamentResponse>
    {
        private Action callback;

        public void UpdateScore(TournamentAllScore score, Action callback)
        {
            this.callback = callback;
            UpdateTopAllTournamentRequest data = new UpdateTopAllTournamentRequest();
            data.score = score;

            this.PostRequest(data, MsType.Http, Priority.High);
        }

        public override void OnError(string OnError)
        {
            if (this.callback != null)
            {
                this.callback();
            }
        }

        public override void Process(UpdateTopAllTournamentResponse data)
        {
            if (this.callback != null)
            {
                this.callback();
            }
        }
    }
}
