/*
 * Lists incoming requests to join the clan. The parameterless Show starts a FetchJoinClan request
 * on the DungRequestBehaviour object, adding that component if it is missing, and hides the
 * waiting popup with the error on failure. It also passes Show on as a further callback. The list
 * overload fills the row slots and then opens the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupListAskJoinClan : PopupClan
{
    public GameObject noReq;
    public List<ShowRequestJoinClan> listMember;

    public override void Show()
    {
        Singleton<DungRequestBehaviour>.Instance.gameObject.GetOrAddComponent<FetchJoinClan>().Request(result => { }, error => ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(error), Show);
    }

    public void Show(List<Clan.JoinClanReq> joinClanReqs)
    {
        int listMax = this.listMember.Count;
        int reqMax = joinClanReqs.Count;

        if (reqMax <= 0)
        {
            this.noReq.SetActive(true);
        }
        else
        {
            this.noReq.SetActive(false);
        }

        // Every slot is hidden first, so rows left over from an earlier, longer list do not stay
        // visible.
        for (int i = 0; i < listMax; i++)
        {
            this.listMember[i].gameObject.SetActive(false);
        }

        // Only as many requests as there are slots get shown: with 5 slots and 8 requests, rows 0
        // to 4 show the first five requests.
        if (listMax < reqMax)
        {
            for (int i = 0; i < listMax; i++)
            {
                this.listMember[i].gameObject.SetActive(true);
                this.listMember[i].ShowInfor(joinClanReqs[i]);
            }
        }
        else
        {
            for (int i = 0; i < reqMax; i++)
            {
                this.listMember[i].gameObject.SetActive(true);
                this.listMember[i].ShowInfor(joinClanReqs[i]);
            }
        }

        base.Show();
    }
}
