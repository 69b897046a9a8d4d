/*
 * Runs a leaderboard screen with a global tab and a country tab, each a scroll list of row objects
 * filled from GAMESTATE.USall or GAMESTATE.UScontry. Start sorts the friend list, fills the global
 * tab and remembers both scroll positions, so switching tabs returns each list to its start. The
 * tab buttons swap the panels, the tab sprites and the rank text, then refill the chosen list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JsonFx.Json;
public class ManagerLeaderBoard : MonoBehaviour
{
    public NewLeaerBoard us = new NewLeaerBoard();
    public GridLayoutGroup groupTab;
    public Image global;
    public Image Fre;
    public Sprite sprSelect;
    public Sprite sprUnselect;
    public List<NewLeaerBoard> ListGloabal = new List<NewLeaerBoard>();
    public List<NewLeaerBoard> ListFre = new List<NewLeaerBoard>();
    public GameObject GLOBLA;
    public GameObject FRE;
    public ScrollRect srcfr;
    public ScrollRect srcall;
    /// <summary>
    /// Captured in Start and reapplied by the tab buttons.
    /// </summary>
    public Vector2 start_ponit_fr;
    public Vector2 start_ponit_all;
    public Text txtRank;        // show rank of me
    public Button btnShare;
    public Text Country;

    void Start()
    {
        btnShare.onClick.AddListener(() =>
        {
            ClickShare();
        });
        Country.text = FlagManager.Instance.GetMyContryName();
        arrrange();
        Loadall();
        txtRank.text = GAMESTATE.rankGlobal;
        start_ponit_fr = srcfr.content.anchoredPosition;
        start_ponit_all = srcall.content.anchoredPosition;

        if (ItemManager.isIpad)
        {
            // Uses wider tab cells on iPad.
            groupTab.cellSize = new Vector3(485, 89);
        }
    }

    void ClickShare()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Shares a screenshot with a fixed message.
        Share.Instance.ShareScreenshotWithText(" Hey, This is my ranking in Alien Shooter \nhttp://arcade-news.example/ranking.html");
    }

    public void ButtonGloabal()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        GLOBLA.SetActive(true);
        FRE.SetActive(false);
        txtRank.text = GAMESTATE.rankGlobal;
        Fre.sprite = sprUnselect;
        global.sprite = sprSelect;
        srcall.content.anchoredPosition = start_ponit_all;

        Loadall();
    }

    public void ButtonFre()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        GLOBLA.SetActive(false);
        FRE.SetActive(true);
        txtRank.text = GAMESTATE.rankCountry;
        Fre.sprite = sprSelect;
        global.sprite = sprUnselect;
        srcfr.content.anchoredPosition = start_ponit_fr;
        LoadFRE();
    }

    void Loadall()
    {

        var count = GAMESTATE.USall.Count;
        // Fills at most min(100, count) rows, so ListGloabal must hold that many entries; rows
        // past the count are not hidden.
        for (int i = 0; i < 100; i++)
        {
            if (i < count)
            {
                ListGloabal[i].user = GAMESTATE.USall[i];
                // topUser is the zero-based position in the list.
                ListGloabal[i].topUser = i;
                ListGloabal[i].gameObject.SetActive(true);
            }
        }
    }

    void LoadFRE()
    {

        var count = GAMESTATE.UScontry.Count;
        Debug.Log("a:" + count);
        // Same bounds as Loadall, applied to ListFre and the country list.
        for (int i = 0; i < 100; i++)
        {
            if (i < count)
            {
                ListFre[i].user = GAMESTATE.UScontry[i];
                ListFre[i].topUser = i;
                ListFre[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sorts GAMESTATE.friend in place, highest first, by c * 1000 + b. For example, c 2 with b 500
    /// (2500) ranks above c 1 with b 900 (1900); a b of 1000 or more can outweigh one step of c.
    /// </summary>
    public void arrrange()
    {
        var a = GAMESTATE.friend.Count;
        if (a >= 2)
        {
            for (int i = 0; i < a - 1; i++)
                for (int j = i + 1; j < a; j++)
                {
                    var w = (GAMESTATE.friend[i].c * 1000 + GAMESTATE.friend[i].b);
                    var w1 = (GAMESTATE.friend[j].c * 1000 + GAMESTATE.friend[j].b);
                    if (w < w1)
                    {
                        var vt = GAMESTATE.friend[i];
                        GAMESTATE.friend[i] = GAMESTATE.friend[j];
                        GAMESTATE.friend[j] = vt;
                    }
                }
        }
    }
}
