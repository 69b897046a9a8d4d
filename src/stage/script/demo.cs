/*
 * Fills a fixed pool of up to 40 leaderboard rows from player lists cached in GAMESTATE, one list
 * for everyone and one for friends, and shows the current player in a separate row. Each load
 * reuses its local list once filled, activates and refreshes one row per entry, and hides the
 * unused rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class demo : MonoBehaviour
{
    FirebaseManager Manager;

    public leaderboad[] listLD;
    public leaderboad uesr;
    /// <summary>
    /// Set on the first friend load so the descending sort and the re-display run only once.
    /// </summary>
    bool check;
    bool succsess;
    private List<User> listAll = new List<User>();
    private List<User> listFriend = new List<User>();
    
    void Start()
    {
        uesr.profile = GAMESTATE.Us;
        uesr.show();
    }
    public void loadlistall()
    {
        // Skips loading only when both the manager's flag and the local flag are false.
        if (!TSingleton<FirebaseManager>.Instance.loadSuccsess && !succsess)
        {
            return;
        }
        // The shared list is adopted only while the local one is empty, so later calls reuse it.
        if (GAMESTATE.USall != null && listAll.Count <= 0)
        {
            listAll = GAMESTATE.USall;
        }
        if (listAll.Count > 0)
        {
            int count = listAll.Count;
            // Capped at 40; with 25 players rows 25 to 39 are hidden, so listLD needs at least 40
            // rows.
            if (count > 40)
            {
                count = 40;
            }
            for (int i = 0; i < count; i++)
            {
                // A null entry leaves its row unchanged.
                if (listAll[i] != null)
                {
                    listLD[i].gameObject.SetActive(true);
                    listLD[i].profile = listAll[i];
                    listLD[i].show();
                }
            }
            if (count < 40)
            {
                for (int i = count; i < 40; i++)
                {
                    listLD[i].gameObject.SetActive(false);
                }
            }
        }
        
    }
    public void loadlistfre()
    {
        if (GAMESTATE.USfr != null && listFriend.Count <= 0)
        {
            listFriend = GAMESTATE.USfr;
        }
        if (listFriend.Count > 0)
        {
            int count = listFriend.Count;
            if (count > 40)
            {
                count = 40;
            }
            for (int i = 0; i < count; i++)
            {
                if (listFriend[i] != null)
                {
                    listLD[i].gameObject.SetActive(true);
                    listLD[i].profile = listFriend[i];
                    listLD[i].show();
                }
            }
            if (count < 40)
            {
                for (int i = count; i < 40; i++)
                {
                    listLD[i].gameObject.SetActive(false);
                }
            }
        }
        // Entries are ordered by a, largest first; values 3, 7, 5 become 7, 3, 5 and then 7, 5, 3.
        if (!check)
        {
            check = true;
            Debug.Log(string.Concat("cunt liss fre" + (GAMESTATE.USfr != null ? GAMESTATE.USfr.Count : 0)));
            if (listFriend.Count == 2)
            {
                if (listFriend[0].a < listFriend[1].a)
                {
                    User temp = listFriend[0];
                    listFriend[0] = listFriend[1];
                    listFriend[1] = temp;
                }
            }
            else if (listFriend.Count > 2)
            {
                for (int i = 0; i < listFriend.Count - 1; i++)
                {
                    for (int j = i + 1; j < listFriend.Count; j++)
                    {
                        if (listFriend[i].a < listFriend[j].a)
                        {
                            User temp = listFriend[i];
                            listFriend[i] = listFriend[j];
                            listFriend[j] = temp;
                        }
                    }
                }
            }
            // Runs again to redraw the rows in sorted order; check stops a further sort.
            loadlistfre();
        }        
    }
  
    public void loadfrface()
    {
       
    }
}
