/*
 * Drives the clan PvP lobby screen. Awake converts the match end timestamp, Start fills both
 * clans' headers and the player's own row, requests match history and sets the turn and price
 * display, and Update runs a countdown against TimeGoogle every frame. Start also copies player,
 * clan and match identifiers into GAMESTATE.dataEndClanPvP, so that shared record is populated
 * while the screen is open. UserPvPClan is the user identity that the list and chat handlers parse
 * from JSON, and DataMessagePrivate is the payload of private chat messages.
 */
using System;
using System.Collections.Generic;
using BraroTo.Message.Impl;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UserPvPClan
{
    public string name;
    public string id;
    public int idClan;
    public UserPvPClan(string name, string id, int idClan)
    {
        this.name = name;
        this.id = id;
        this.idClan = idClan;
    }
    /// <summary>
    /// Two users match only when name, id and idClan all agree; string.Equals compares ordinally
    /// and treats two nulls as equal, and a null argument returns false.
    /// </summary>
    public bool Equal(UserPvPClan x)
    {
        
        if(x == null)
        {
            return false;
        }
        if(string.Equals(x.name, name) && string.Equals(x.id, id) && x.idClan == idClan)
        {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Serializable so JsonUtility can write its public type and idRoom fields; idRoom defaults to an
/// empty string when only a type is given.
/// </summary>
[Serializable]
public class DataMessagePrivate
{
    public int type;
    public string idRoom;
    public DataMessagePrivate(int type,string IdRoom= "")
    {
        this.type = type;
        this.idRoom = IdRoom;
    }
}
public class ClanPvPManager : MonoBehaviour
{
    /// <summary>
    /// Number of history slots assigned in the inspector, captured in Start and used as the cap on
    /// how many history entries are shown.
    /// </summary>
    private int countUi;

    public Image avatar;

    public Text price;

    public Text turn;
    public Text name;
    public Image gold;
    public Image crystal;
    public Button helpClanPvP;
    public Image avatarClan;
    public Text nameClan;

    public Image opAvatarClan; 
    public Text opNameClan;
    public List<UiHistoryClanPvP> uiHistoryClanPvPs = new List<UiHistoryClanPvP>();

    public Text timeRemaing;


    private DateTime endTime;

    /// <summary>
    /// Starts true and is cleared the first time the countdown goes negative, so InitClan is
    /// requested once rather than every frame.
    /// </summary>
    private bool OutOfTime = true;

    private void Awake()
    {
        endTime = ItemManager.ConvertTimestampToUTCtime(GAMESTATE.clanPvPMatch.endTime);

    }

    private void Update()
    {
        // Remaining time is measured against TimeGoogle rather than the device clock.
        TimeSpan totalTime = endTime - Singleton<TimeFromToGoogle>.Instance.TimeGoogle();

        if (totalTime.TotalSeconds < 0 && OutOfTime == true)
        {
            this.timeRemaing.text = string.Empty;
            OutOfTime = false;
            Singleton<DungRequestBehaviour>.Instance.InitClan();
        }
        else
        {
            // Only the Hours, Minutes and Seconds components are formatted, so whole days are not
            // shown: 1 day 2 h 5 min 9 s remaining displays as 02:05:09.
            timeRemaing.text = string.Format("{0:D2}:{1:D2}:{2:D2}", totalTime.Hours, totalTime.Minutes, totalTime.Seconds);
        }
    }
    private void Start()
    {
        helpClanPvP.onClick.AddListener(Help);

        // countUi is set before ReadHistory is issued, because resultHistory uses it as its cap.
        countUi = uiHistoryClanPvPs.Count;

        ReadHistory();

        avatarClan.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(GAMESTATE.clanInfo.avatar, GAMESTATE.clanInfo.avatarVip);
        nameClan.text = GAMESTATE.clanInfo.name;

        opAvatarClan.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(GAMESTATE.clanPvPMatch.opClanAvatar, GAMESTATE.clanPvPMatch.opClanAvatarVip);
        opNameClan.text = GAMESTATE.clanPvPMatch.opClanName;

        Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(avatar, GAMESTATE.user_id);
        name.text = GAMESTATE.name;
        // Fills the shared end-of-match record with the player's name and id, the match id and
        // both clan ids.
        GAMESTATE.dataEndClanPvP.name = GAMESTATE.name;
        GAMESTATE.dataEndClanPvP.matchId = GAMESTATE.clanPvPMatch.matchId;
        GAMESTATE.dataEndClanPvP.userId = GAMESTATE.user_id;
        GAMESTATE.dataEndClanPvP.clanId = GAMESTATE.clanInfo.clanId;
        GAMESTATE.dataEndClanPvP.opClanId = GAMESTATE.clanPvPMatch.opClanId;
        HandleTurn();
    }

    public void Help()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Application.OpenURL(GAMESTATE.videoPvPClan);
    }

    /// <summary>
    /// Chooses the cost shown for the next play from GAMESTATE.turnPlayClanPvP. Three or more shows
    /// 10,000 with the gold icon, 2 shows 2 and 1 shows 4, both with the crystal icon. Zero or
    /// negative clears the price, shows 0 turns and hides both icons.
    /// </summary>
    private void HandleTurn()
    {
        Debug.Log(GAMESTATE.turnPlayClanPvP + "=============== Turn play");
        if(GAMESTATE.turnPlayClanPvP >0)
        { 
            turn.text = GAMESTATE.turnPlayClanPvP.ToString();
            if (GAMESTATE.turnPlayClanPvP >= 3)
            {
                price.text = "10,000";
                gold.gameObject.SetActive(true);
                crystal.gameObject.SetActive(false);
            }
            else if(GAMESTATE.turnPlayClanPvP ==2)
            {
                price.text = "2";
                gold.gameObject.SetActive(false);
                crystal.gameObject.SetActive(true);
            }
            else if (GAMESTATE.turnPlayClanPvP == 1)
            {
                price.text = "4";
                gold.gameObject.SetActive(false);
                crystal.gameObject.SetActive(true);
            }

        }
        else
        {
            price.text = string.Empty;
            turn.text = "0";
            gold.gameObject.SetActive(false);
            crystal.gameObject.SetActive(false);

        }
    }
    #region ReadDataHistoryClan

    private void ReadHistory()
    {
        // Both callbacks are resultHistory overloads; the compiler picks each one by the delegate
        // type that the matching Request parameter expects.
        DungRequestBehaviour.mReadClanPvPHistory.Request(this.resultHistory,this.resultHistory);
    }
    private void resultHistory(string result)
    {

    }

    /// <summary>
    /// Shows at most countUi entries in order, activating each slot and passing its index. With 7
    /// results and 5 slots the first 5 are shown. With 3 results only slots 0 to 2 are touched, and
    /// the rest keep their current state.
    /// </summary>
    private void resultHistory(List<ClanPvPHistory> result)
    {
        int count = result.Count;

        if (count > countUi)
        {
            for (int i = 0; i < countUi; i++)
            {
                uiHistoryClanPvPs[i].gameObject.SetActive(true);
                uiHistoryClanPvPs[i].Show(result[i], i);
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                uiHistoryClanPvPs[i].gameObject.SetActive(true);
                uiHistoryClanPvPs[i].Show(result[i], i);
            }
        }

    }
    #endregion

}
