/*
 * Shows the clan PvP requests the user has sent in a fixed set of row slots, or a placeholder when
 * there are none. Rejected requests are hidden. Each time Show meets one, it sends a cancel
 * request, and the replies from that request are only logged.
 */
using System;
using System.Collections.Generic;
using Clan;
using UnityEngine;

public class PopupShowListSendClanPvPReq : PopupClan
{
    public GameObject noReq;
    public GameObject hasReq;

    public List<ShowListSendClanPvPReq> listSend = new List<ShowListSendClanPvPReq>();

    public void Show(List<ClanPvPReq> data)
    {
        Debug.Log("List Send - " + listSend.Count + data.Count);
        // Rows come from listSend. Entries in data beyond listSend.Count are not shown, and slots
        // beyond data.Count are hidden.
        int count = data.Count;
        if (data.Count <= 0)
        {
            noReq.SetActive(true);
            hasReq.SetActive(false);
        }
        else
        {
            for (int i = 0; i < listSend.Count; i++)
            {
                if (i < count)
                {
                    // A rejected request keeps its slot hidden and triggers a cancel by its reqId;
                    // each later Show with the same data sends it again.
                    if (data[i].status == JoinClanReqStatus.REJECTED)
                    {
                        listSend[i].gameObject.SetActive(false);
                        DeleteReq(data[i].reqId);
                    }
                    else
                    {
                        listSend[i].gameObject.SetActive(true);
                        listSend[i].Show(data[i]);
                    }
                }
                else
                {
                    listSend[i].gameObject.SetActive(false);
                }

            }


            noReq.SetActive(false);
            hasReq.SetActive(true);
        }
        base.Show();
    }

    /// <summary>
    /// Both overloads of CallBack serve as success and failure replies, and each only logs.
    /// </summary>
    void DeleteReq(string reqId)
    {
        DungRequestBehaviour.mCancelSentClanPvP.Request(reqId, CallBack, CallBack);
    }

    private void CallBack(bool result)
    {
        Debug.Log("Cancel Send - " + result);
    }

    private void CallBack(string result)
    {
        Debug.Log("Cancel Send - " + result);
    }
}
