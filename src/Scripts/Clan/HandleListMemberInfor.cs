/*
 * Fills a fixed pool of member rows from a list of MemberInfo records, activating each row used
 * and passing it its record and index.
 */
using System.Collections.Generic;
using UnityEngine;
using Clan;
using UnityEngine.UI;

public class HandleListMemberInfor : MonoBehaviour
{
    public List<ShowMemberInfor> listMember;

    public void ShowList(List<MemberInfo> listMemberInfor)
    {
        int sizeMember = listMember.Count;
        int sizelistMemeberInfo = listMemberInfor.Count;
        // When records outnumber rows, only the first listMember.Count records show; for example,
        // 5 rows and 3 records shows rows 0–2 and hides rows 3–4.
        if (sizelistMemeberInfo >= sizeMember)
        {
            for (int i = 0; i < sizeMember; i++)
            {
                listMember[i].gameObject.SetActive(true);
                listMember[i].ShowUi(listMemberInfor[i], i);
            }

        }
        else
        {
            for (int i = 0; i < sizeMember; i++)
            {
                if (i < sizelistMemeberInfo)
                {
                    listMember[i].gameObject.SetActive(true);
                    listMember[i].ShowUi(listMemberInfor[i], i);
                }
                else
                {
                    listMember[i].gameObject.SetActive(false);
                }
            }
        }

    }
}
