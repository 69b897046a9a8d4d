/*
 * Requests the friends leaderboard for the current user and sends a copy of the stored friend id
 * list. On a status-0 reply with records, it converts each record to a User and stores that one
 * list in both GAMESTATE.friend and GAMESTATE.USfr. Any other reply leaves the stored lists
 * unchanged.
 */
using System.Collections.Generic;
using BraroTo.Message.Impl;

public class QueryLeaderBoardFriendBehaviour : RequestBehaviour<QueryLeaderboardFriendRequest, QueryLeaderboardResponse>
{
    public void QueryLeaderBoardFriendFacebook()
    {
        QueryLeaderboardFriendRequest request = new QueryLeaderboardFriendRequest();
        request.id = GAMESTATE.user_id;
        request.fId = new List<string>(GAMESTATE.ListIdFriend);

        PostRequest(request, 5, 1);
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
            GAMESTATE.friend = users;
            GAMESTATE.USfr = users;
        }
    }
}
