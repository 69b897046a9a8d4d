/*
 * Shows the clan PvP requests in a fixed set of row slots, with a placeholder when there are none.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupListReqClanPvP : PopupClan
{
    public GameObject noReq;
    public GameObject hasReq;
    public List<ShowListClanPvPReq> listSend = new List<ShowListClanPvPReq>();
    public void Show(List<ClanPvPReq> data)
    {
        int lenght = data.Count;
        if (data.Count <= 0)
        {
            this.noReq.SetActive(true);
            this.hasReq.SetActive(false);
        }
        else
        {
            // Slot i shows request i while i is below the request count and is hidden after that.
            // With 4 slots and 2 requests, slots 2 and 3 are hidden. Requests beyond the slot
            // count are not shown.
            for (int i = 0; i < this.listSend.Count; i++)
            {
                if (i < lenght)
                {
                    this.listSend[i].Show(data[i]);
                    this.listSend[i].gameObject.SetActive(true);
                }
                else
                {
                    this.listSend[i].gameObject.SetActive(false);
                }
            }

            this.noReq.SetActive(false);
            this.hasReq.SetActive(true);
        }
        base.Show();
    }

    void DeleteReq(string reqId)
    {
        DungRequestBehaviour.mCancelSentClanPvP.Request(reqId, this.CallBack, this.CallBack);
    }

    void CallBack(bool result)
    {

    }

    void CallBack(string result)
    {

    }
}
