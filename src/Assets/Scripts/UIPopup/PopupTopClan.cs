/*
 * Opens the top-clan popup only after data arrives. Show asks ReadTopClan, added to the
 * DungRequestBehaviour object if missing, to load the list, then fills the list with the result.
 * Errors close the waiting popup with the message.
 */
using System.Collections.Generic;
using Clan;
using UnityEngine;

public class PopupTopClan : PopupClan
{
    public HandleListClanInfor listClan;

    public override void Show()
    {
        Singleton<DungRequestBehaviour>.Instance.gameObject.GetOrAddComponent<ReadTopClan>().Request(result => { }, error => ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(error), Show);
    }

    public void Show(List<ClanInfo> listClanInfor)
    {
        listClan.ShowList(listClanInfor);
        base.Show();
    }
}
