/*
 * Keeps two fixed pools of PvPClanUser rows, one for the player's clan and one for the opposing
 * clan, in step with status updates pushed by the chat layer. UpdateUser parses the JSON user and
 * asks ClanPvPChat to reject the pending room when the current challenge target goes Out_Offline.
 * It then routes the update by comparing idClan with GAMESTATE.clanInfo.clanId. Rows are shown,
 * hidden or updated in place; none are created or destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandlerListUserClan : MonoBehaviour {

    public List<PvPClanUser> listMyClan = new List<PvPClanUser>();
    public List<PvPClanUser> listEnemyClan = new List<PvPClanUser>();

    /// <summary>
    /// Pool sizes captured in Start; later changes to the lists' lengths are not seen by the loops.
    /// </summary>
    private int countlistMyClan;
    private int countlistEnemyClan;
    
    private void Start()
    {
        countlistMyClan = listMyClan.Count;
        countlistEnemyClan = listEnemyClan.Count;
    }

    public void UpdateUser(string user , int status)
    {
        Debug.Log("Update status user" +  user);

        UserPvPClan us = JsonUtility.FromJson<UserPvPClan>(user);

        Debug.Log(us.name);

        // Checked against userTarget before routing, so a challenged user going Out_Offline ends
        // the pending room whichever clan they belong to.
        if(status == (int)ChatUserState.Out_Offline && us.Equal(Singleton<ClanPvPChat>.Instance.userTarget))
        {
            Singleton<ClanPvPChat>.Instance.RejectRoom();
        }
        if (us.idClan == GAMESTATE.clanInfo.clanId)
        {
            Debug.Log("HandlerListMyClan");
            HandlerListMyClan(us, status);
        }
        else
        {
            Debug.Log("HandlerListEnemy");
            HandlerListEnemy(us, status);
        }
    }

    /// <summary>
    /// Out_Offline hides the first active row holding the same user and moves it to the end of the
    /// list. OffLine fills the first hidden row, with no check for an existing row of that user.
    /// Any other status updates an already visible row, and does nothing if the user has none.
    /// </summary>
    private void HandlerListMyClan(UserPvPClan user , int status)
    {

        for(int i = 0; i < countlistMyClan; i++)
        {
            if(status == (int)ChatUserState.Out_Offline)
            {
                if(listMyClan[i].gameObject.activeInHierarchy && listMyClan[i].user.Equal(user))
                {
                    listMyClan[i].gameObject.SetActive(false);
                    InActiveMyClan(i);
                    break;
                }
              
            }else if(status == (int)ChatUserState.OffLine)
            {
                if (!listMyClan[i].gameObject.activeInHierarchy)
                {
                    listMyClan[i].gameObject.SetActive(true);
                    listMyClan[i].Show(user, (int)ChatUserState.OffLine);
                    break;
                }

            }
            else
            {
                if(listMyClan[i].gameObject.activeInHierarchy && listMyClan[i].user.Equal(user))
                {
                     listMyClan[i].gameObject.SetActive(true);
                    listMyClan[i].UpdateStatus(status);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// For statuses other than Out_Offline, an already visible row of the same user is refreshed
    /// first and the method returns. Only if none exists does the first hidden row take the user,
    /// and when every row is active the update is dropped.
    /// </summary>
    private void HandlerListEnemy(UserPvPClan user,int status)
    {
         if(status == (int)ChatUserState.Out_Offline)
        {
            for(int i = 0; i < countlistEnemyClan; i++)
            {
                if(listEnemyClan[i].gameObject.activeInHierarchy && listEnemyClan[i].user.Equal(user))
                {
                    listEnemyClan[i].gameObject.SetActive(false);
                    InActiveEnemyClan(i);
                    break;
                }

            }
        }
        else
        {
            for(int i = 0; i < countlistEnemyClan; i++)
            {
                if (listEnemyClan[i].gameObject.activeInHierarchy && listEnemyClan[i].user.Equal(user))
                {
                   
                    listEnemyClan[i].gameObject.SetActive(true);
                    listEnemyClan[i].Show(user,status);
                    return;
                }
            }
            for(int i = 0; i < countlistEnemyClan; i++)
            {
                if(!listEnemyClan[i].gameObject.activeInHierarchy)
                {
                     listEnemyClan[i].gameObject.SetActive(true);
                    listEnemyClan[i].Show(user, status);
                    break;
                }
            }
        }


    }

    /// <summary>
    /// Swaps the hidden row with the last entry; with 5 rows, hiding index 1 swaps entries 1 and 4,
    /// and a last index leaves the list as is. Only the list order changes, not the rows' places in
    /// the scene hierarchy.
    /// </summary>
    private void InActiveMyClan(int index)
    {
        if(index != countlistMyClan - 1)
        {
            PvPClanUser userTmp = listMyClan[index];
            listMyClan[index] = listMyClan[countlistMyClan - 1];
            listMyClan[countlistMyClan - 1] = userTmp;
        }
    }

    private void InActiveEnemyClan(int index)
    {
        
        if (index != countlistEnemyClan-1)
        {
        }
    }
}
