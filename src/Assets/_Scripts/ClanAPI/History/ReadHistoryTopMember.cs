/*
 * Fetches the current user's member reward history and hands the records, a success flag and any
 * error text back through caller callbacks. Request stores all three callbacks before posting and
 * Process or OnError reads them on reply, so a second Request before a reply replaces the first
 * caller's callbacks.
 */
using System;
using System.Collections.Generic;
using Clan;
using UnityEngine;

public class ReadHistoryTopMember : ClanRequestBehaviour<ReadHistoryTopMemberRequest, ReadHistoryTopMemberResponse>
{
    public delegate void MemberRewardHistoryDelegate(List<MemberRewardHistory> memberRewardHistories);
    private Action <bool> result;
    private Action<string> resultString;
    public  MemberRewardHistoryDelegate resultList;
    
    public void Request(Action<bool> result, Action<string > resultString, MemberRewardHistoryDelegate resultList)
    {
        this.result = result;
        this.resultString = resultString;
        this.resultList = resultList;
        ReadHistoryTopMemberRequest data = new ReadHistoryTopMemberRequest();
        data.userId = GAMESTATE.user_id;
        data.size = 20;
        PostRequest(data,5);
    }
    public override void OnError(string error)
    {
        base.OnError(error);
        result(false);
        resultString(error);
    }

    public override void Process(ReadHistoryTopMemberResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.SUCCESS)
            {
                // The list callback runs before the success flag, so the caller already has the
                // records when it sees true.
                resultList(data.records);
                result(true);
            }
            else
            {
                // Failure status codes become display text through the shared DungRequestBehaviour
                // converter.
                string err = Singleton<DungRequestBehaviour>.Instance.ConvertClanSttToString((ClanStt) data.status);
                result(false);
                resultString(err);
            }
        }
        else
        {
            result(false);
            resultString("Error");
        }
    }
}
