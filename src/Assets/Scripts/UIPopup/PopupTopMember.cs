using System.Collections.Generic;
using UnityEngine;
using Clan;
public class PopupTopMember : PopupClan
{
    public HandleListMemberInfor listMember;

    public void Show(List<MemberInfo> listMemberInfor)
    {
        listMember.ShowList(listMemberInfor);
        base.Show();
    }
}
