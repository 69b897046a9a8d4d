/*
 * Posts an event-award read for the current user and event name, then reports one of three status
 * codes to the caller's callback.
 */
using System;

public class GetAwardEvent : RequestBehaviour<ReadEventAwardRequest, ReadEventAwardResponse>
{
    public const int NoAward = 0;
    public const int CanClaim = 1;
    public const int Claimed = 2;
    public const int MaxAwardRank = 20;

    private Action<int> callback;

    public void RequestAwardEvent(Action<int> callback)
    {
        this.callback = callback;
        ReadEventAwardRequest request = new ReadEventAwardRequest();
        request.userId = GAMESTATE.user_id;
        request.eventName = GAMESTATE.nameEvent;
        PostRequest(request, 5, 2);
    }

    public override void OnError(string error)
    {
        base.OnError(error);
        callback(NoAward);
    }

    public override void Process(ReadEventAwardResponse data)
    {
        // Failures and a non-zero status report NoAward, and a claimed award takes priority over
        // rank. An unclaimed rank of 1 to 20 stores GAMESTATE.rank and reports CanClaim; rank 21
        // reports NoAward.
        if (data == null || data.status != 0)
        {
            callback(NoAward);
        }
        else if (data.claimed)
        {
            callback(Claimed);
        }
        else if (data.rank >= 1 && data.rank <= MaxAwardRank)
        {
            GAMESTATE.rank = data.rank;
            callback(CanClaim);
        }
        else
        {
            callback(NoAward);
        }
    }
}
