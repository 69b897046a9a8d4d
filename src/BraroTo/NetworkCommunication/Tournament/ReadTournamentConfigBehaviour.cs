/*
 * Fetches the tournament config and rank rewards for the current ItemManager.tournamentLeague over
 * high-priority HTTP. The callback gets both values on status 0, and two nulls on error, null data
 * or a failed status. Only one callback is kept, so overlapping calls deliver to the latest one.
 */
using System;
using System.Collections.Generic;
using BraroTo.Data;
using BraroTo.Message.Impl.Tournament;

namespace BraroTo
{
    public class ReadTournamentConfigBehaviour : RequestBehaviour<ReadTournamentConfigRequest, ReadTournamentConfigResponse>
    {
        private Action<TournamentConfig, List<TournamentReward>> callback;

        public void ReadConfig(Action<TournamentConfig, List<TournamentReward>> callback)
        {
            this.callback = callback;
            ReadTournamentConfigRequest data = new ReadTournamentConfigRequest();
            data.league = ItemManager.tournamentLeague;

            this.PostRequest(data, MsType.Http, Priority.High);
        }

        public override void OnError(string OnError)
        {
            if (this.callback != null)
            {
                this.callback(null, null);
            }
        }

        public override void Process(ReadTournamentConfigResponse data)
        {
            if (this.callback != null)
            {
                // The config and rewards are passed as received; either may still be null on
                // success.
                if (data != null && data.status == 0)
                    this.callback(data.config, data.rankRewards);
                else
                    this.callback(null, null);
            }
        }
    }
}
