using System;
using System.Collections.Generic;
using BraroTo.Message.Impl;

public class TestQueryLeaderboardCountry : RequestBehaviour<QueryLeaderboardRequest, QueryLeaderboardResponse>
{
    private Action<bool> result;
    private Action<string> error;

    public void RequestLeaderBoardCountry(Action<bool> result, Action<string> error)
    {
        this.result = result;
        this.error = error;
        QueryLeaderboardRequest request = new QueryLeaderboardRequest();
        request.id = GAMESTATE.user_id;
        request.global = false;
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
            GAMESTATE.UScontry = users;
            if (!string.IsNullOrEmpty(data.rank))
            {
                GAMESTATE.rankCountry = data.rank;
            }
            if (result != null)
            {
                result(true);
            }
        }
        else if (error != null)
        {
            error("Error");
        }
    }
}
