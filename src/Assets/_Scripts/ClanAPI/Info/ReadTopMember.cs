/*
 * Requests the top member list for a clan and hands back the members and a rank string with a
 * success flag, or an error text on failure. As with the other clan requests, Request keeps the
 * callbacks in fields that Process or OnError reads on reply.
 */
using System.Collections.Generic;
using Clan;
using System;
using UnityEngine;

public class ReadTopMember : ClanRequestBehaviour<ReadTopMemberRequest, ReadTopMemberResponse>
{
    public delegate void DelegateResultMember(List<MemberInfo> memberInfo,string rank); 
    private Action <bool> result;
    private Action<string> resultString;
    public DelegateResultMember resultMemberInfor;
    
    /// <summary>
    /// idClan defaults to 0 when omitted and is sent unchanged as clanId; the user id always comes
    /// from GAMESTATE.
    /// </summary>
    public void Request(Action<bool> result, Action<string > resultString, DelegateResultMember resultMemberInfor,int idClan = 0)
    {
        this.result = result;
        this.resultString = resultString;
        this.resultMemberInfor = resultMemberInfor;
        ReadTopMemberRequest data = new ReadTopMemberRequest();
        data.userId = GAMESTATE.user_id;
        data.clanId = idClan;
        PostRequest(data,5);
    }
    public override void OnError(string error)
    {
        base.OnError(error);
        result(false);
        resultString(error);
    }

    public override void Process(ReadTopMemberResponse data)
    {
        if (data != null)
        {
            if (data.status == (int)ClanStt.SUCCESS)
            {
                string rank = data.rank;
                // Members and rank reach the caller before result(true) fires.
                resultMemberInfor(data.members,data.rank);
                result(true);
            }
            else
            {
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
