/*
 * Requests one leaderboard page of up to 30 records, either global or for the player's country
 * code. It converts each record to a User and stores the list in GAMESTATE.USall or
 * GAMESTATE.UScontry. The player's rank goes into the matching rank field. The global flag saved
 * by Query decides which fields are written when the response arrives. A second Query before the
 * first reply therefore redirects the earlier result and replaces its callbacks.
 */
using System;
using System.Collections.Generic;
using BraroTo.Message.Impl;

public class TestQueryLeaderboard : RequestBehaviour<QueryLeaderboardRequest, QueryLeaderboardResponse>
{
    private Action<bool> result;
    private Action<string> error;
    private bool global;

    public void RequestLeaderBoardGlobal(Action<bool> result, Action<string> error)
    {
        Query(true, result, error);
    }

    protected void Query(bool global, Action<bool> result, Action<string> error)
    {
        this.global = global;
        this.result = result;
        this.error = error;
        QueryLeaderboardRequest request = new QueryLeaderboardRequest();
        request.id = GAMESTATE.user_id;
        request.global = global;
        request.idCountry = TSingleton<FlagManager>.Instance.GetMyContryCode();
        request.size = 30;

        PostRequest(request, 5, 1);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        if (this.error != null)
        {
            this.error(error);
        }
    }

    public override void Process(QueryLeaderboardResponse data)
    {
        if (data != null && data.status == 0 && data.records != null)
        {
            List<User> users = new List<User>();
            for (int i = 0; i < data.records.Count; i++)
            {
                users.Add(Singleton<DungRequestBehaviour>.Instance.ConvertToUser(data.records[i]));
            }
            if (global)
            {
                GAMESTATE.USall = users;
            }
            else
            {
                GAMESTATE.UScontry = users;
            }
            // An empty rank leaves the previously stored rank untouched.
            if (!string.IsNullOrEmpty(data.rank))
            {
                if (global) GAMESTATE.rankGlobal = data.rank;
                else GAMESTATE.rankCountry = data.rank;
            }
            if (result != null)
            {
                result(true);
            }
        }
        else if (error != null)
        {
            // Null data, non-zero status and null records all report the same generic text, and
            // result is not called.
            error("Error");
        }
    }
}
