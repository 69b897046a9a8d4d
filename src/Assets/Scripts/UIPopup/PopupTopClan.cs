using System.Collections.Generic;
using Clan;
using UnityEngine;

public class PopupTopClan : PopupClan
{
    public HandleListClanInfor listClan;

    public void Show(List<ClanInfo> listClanInfor)
    {
        listClan.ShowList(listClanInfor);
        base.Show();
    }
}
