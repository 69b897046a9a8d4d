/*
 * Opens the member ranking of the user's clan once ReadTopMember returns, filling the list and
 * ignoring the rank value passed with it. Errors close the waiting popup with the message.
 */
using System.Collections.Generic;
using UnityEngine;
using Clan;
public class PopupTopMember : PopupClan
{
    public HandleListMemberInfor listMember;

    public override void Show()
    {
        Singleton<DungRequestBehaviour>.Instance.gameObject.GetOrAddComponent<ReadTopMember>().Request(result => { }, error => ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(error), (members, rank) => Show(members), GAMESTATE.clanInfo.clanId);
    }

    public void Show(List<MemberInfo> listMemberInfor)
    {
        listMember.ShowList(listMemberInfor);
        base.Show();
    }
}
