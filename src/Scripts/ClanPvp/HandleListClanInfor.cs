/*
 * Keeps a fixed pool of ShowClanInfor rows and fills it from a ClanInfo list. Each row gets its
 * record and index so ShowUi can print the rank, and ResetListClan hides every row.
 */
using System.Collections.Generic;
using UnityEngine;
using Clan;
using UnityEngine.UI;

public class HandleListClanInfor : MonoBehaviour
{

    public List<ShowClanInfor> listClan = new List<ShowClanInfor>();

    public void ResetListClan()
    {
        int sizeClan = listClan.Count;
        for (int i = 0; i < sizeClan; i++)
        {
            listClan[i].gameObject.SetActive(false);
        }
    }


    public void ShowList(List<ClanInfo> listClanInfor)
    {
        int sizeClan = listClan.Count;
        int sizeListClanInfor = listClanInfor.Count;
        // The number of rows caps how many clans show: with 10 rows and 4 clans, rows 0–3 show
        // ranks 1–4 and rows 4–9 are hidden; with 15 clans, clans 10–14 are dropped.
        if (sizeListClanInfor >= sizeClan)
        {
            for (int i = 0; i < sizeClan; i++)
            {
                listClan[i].gameObject.SetActive(true);
                listClan[i].ShowUi(listClanInfor[i], i);

            }
        }
        else
        {
            for (int i = 0; i < sizeClan; i++)
            {
                if (i < sizeListClanInfor)
                {
                    listClan[i].gameObject.SetActive(true);
                    listClan[i].ShowUi(listClanInfor[i], i);
                }
                else
                {
                    listClan[i].gameObject.SetActive(false);
                }
            }
        }


    }
}
