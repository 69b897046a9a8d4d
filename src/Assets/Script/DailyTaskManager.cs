/*
 * Tracks daily gold earned in the campaign, endless, boss and PvP modes in static counters
 * mirrored to PlayerPrefs. On Start it compares today's date with the stored year and day. A new
 * day resets everything and the same day reloads the saved values. Other code adds gold through
 * UpdateData and checks GetNotifiCation.
 */
using UnityEngine;
using System;

public class DailyTaskManager : MonoBehaviour
{
    public static int goldCampaign;

    public static int goldEndless;

    public static int goldBoss;

    public static int goldPVP;

    public static int coutMake;

    // Start is called before the first frame update
    void Start()
    {
        StartCheck();
    }
    private void StartCheck()
    {
        // If the stored day is later than today within the same year, neither branch runs and the
        // static counters keep their current values.
        if (System.DateTime.Now.Year == PlayerPrefs.GetInt("Year",0))
        {
            if (System.DateTime.Now.DayOfYear > PlayerPrefs.GetInt("Day", 0))
            {
                StartNew();
            }

            if (System.DateTime.Now.DayOfYear == PlayerPrefs.GetInt("Day", 0))
            {
                 UpdateValue();
            }
        }
        else if (System.DateTime.Now.Year > PlayerPrefs.GetInt("Year", 0))
        {
            PlayerPrefs.SetInt("Day", 0);
            PlayerPrefs.SetInt("Year", System.DateTime.Now.Year);
            StartNew();
        }
    }

    private void StartNew()
    {
        goldPVP = 0;
        goldEndless = 0;
        goldCampaign = 0;
        goldBoss = 0;
        UpdateData(0,0,0,0);
        coutMake = 0;
        PlayerPrefs.SetInt("ClickOne",0);
        PlayerPrefs.SetInt("ClickTwo",0);
        PlayerPrefs.SetInt("ClickThree",0);
        PlayerPrefs.SetInt("ClickFour",0);
        PlayerPrefs.SetInt("CoutMake",0);
        PlayerPrefs.SetInt("Day", System.DateTime.Now.DayOfYear);
     }

     public static void UpdateValue()
     {
        goldCampaign = PlayerPrefs.GetInt("DTCampaign", 0);
        goldEndless = PlayerPrefs.GetInt("DTEndless", 0);
        goldBoss = PlayerPrefs.GetInt("DTBoss", 0);
        goldPVP = PlayerPrefs.GetInt("DTPVP", 0);
        coutMake = PlayerPrefs.GetInt("CoutMake", 0);
     }

     /// <summary>
     /// Each counter is capped at 1000 after adding, so 950 plus 100 stores 1000.
     /// </summary>
     public static void UpdateData(int gCampaign, int gEndless, int gBoss, int gPVP)
     {
        goldCampaign += gCampaign;
        if (goldCampaign > 1000) goldCampaign = 1000;
        PlayerPrefs.SetInt("DTCampaign", goldCampaign);
        goldEndless += gEndless;
        if (goldEndless > 1000) goldEndless = 1000;
        PlayerPrefs.SetInt("DTEndless", goldEndless);
        goldBoss += gBoss;
        if (goldBoss > 1000) goldBoss = 1000;
        PlayerPrefs.SetInt("DTBoss", goldBoss);
        goldPVP += gPVP;
        if (goldPVP > 1000) goldPVP = 1000;
        PlayerPrefs.SetInt("DTPVP", goldPVP);
     }

     /// <summary>
     /// Returns true once total gold reaches (coutMake + 1) * 1000; with coutMake 1 it needs 2000,
     /// and since each counter caps at 1000 the total never exceeds 4000.
     /// </summary>
     public static bool GetNotifiCation()
     {
        if(goldBoss + goldCampaign + goldEndless + goldPVP - 1000 >= coutMake * 1000)
        {
            return true;
        }
        return false;
     }
     
     public static int GetAllGoldMake(){
        return goldBoss + goldCampaign + goldEndless + goldPVP;
     }
}
