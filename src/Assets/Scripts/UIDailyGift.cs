/*
 * Runs the seven-day daily gift popup. Show marks the days before dayReturn as received and starts
 * the animation on the current day's slot. The accept button grants that day's gold from goldGift,
 * the VIP extras and one day-specific item, then hides the popup, which triggers the sale pack and
 * an analytics event. The grant uses the static HomeController.dayReturn rather than Show's
 * argument, so the two must agree and stay within 0..6, matching the seven-entry arrays. The
 * showDaily flag keeps a second click from granting again.
 */
using ABIPlugins;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyGift : SingletonPopup<UIDailyGift>
{
    public Image[] listChange;
    public Button btnAccept;
    public Sprite sprReceived;
    private bool showDaily = false;
    /// <summary>
    /// Base gold for each zero-based day. Days 3 and 6 give no gold here because their gift is
    /// crystals in the switch below. For example, day 5 yields 2000.
    /// </summary>
    int[] goldGift = { 500, 1000, 1000, 0, 1000, 2000, 0 };
    void Start()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START);
        btnAccept.onClick.AddListener(HanderAcceptButton);
    }
    /// <summary>
    /// dayReturn is zero-based here. With dayReturn 2, slots 0 and 1 get the received sprite and
    /// slot 2 starts animating. A value of 7 or more animates no slot. listChange needs at least
    /// seven entries.
    /// </summary>
    public void Show(int dayReturn)
    {
        for (int j = 0; j < 7; j++)
        {
            if (j < dayReturn)
            {
                listChange[j].sprite = sprReceived;
            }
            if (j == dayReturn)
            {
                listChange[j].gameObject.GetComponent<Animator>().enabled = true;
            }
        }
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START);
        // Slots are prepared before the popup's own Show overload is called.
        Show(null, true);
    }
    void HanderAcceptButton()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // The flag is set before any grant, so repeated clicks on the same instance grant once.
        // The click sound still plays every time.
        if (showDaily) return;
        showDaily = true;
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_SUCCESS);
        // The current slot stops animating and switches to the received sprite.
        listChange[HomeController.dayReturn].gameObject.GetComponent<Animator>().enabled = false;
        listChange[HomeController.dayReturn].sprite = sprReceived;
        // The local device clock is used, not a server time.
        PlayerPrefs.SetInt("Day", System.DateTime.Now.DayOfYear);
        // VIP tiers stack. For example, a vip 9 player on day 5 gets 2000 + 1000 + 2000 = 5000
        // gold plus 1 crystal, because vip > 8 pays the goldGift amount a second time.
        GoldInapp.Instance.UpdateGold(goldGift[HomeController.dayReturn], CollectGold.DailyGift);
        if (ItemManager.vip > 0)
            GoldInapp.Instance.UpdateGold(1000, CollectGold.DailyGift);
        if (ItemManager.vip > 3)
            GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.DailyGift);

        if (ItemManager.vip > 8)
            GoldInapp.Instance.UpdateGold(goldGift[HomeController.dayReturn], CollectGold.DailyGift);

        // One extra item depends on the day, and vip > 8 doubles it. Day 6 at vip 9 adds crystals
        // 1 (vip > 3) + 2 + 2 = 5 and two lives.
        switch (HomeController.dayReturn)
        {
            case 0:
                if (ItemManager.vip > 8)
                {
                    PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 2);
                }
                else
                {
                    PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
                }
                break;
            case 1:
                ItemManager.numPower++;
                if (ItemManager.vip > 8)
                    ItemManager.numPower++;
                ItemManager.Instance.UpdateNumPower();
                break;
            case 2:
                ItemManager.numSuper++;
                if (ItemManager.vip > 8)
                    ItemManager.numSuper++;
                ItemManager.Instance.UpdateNumSuper();
                break;
            case 3:
                GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.DailyGift);
                ItemManager.numShield++;
                if (ItemManager.vip > 8)
                {
                    ItemManager.numShield++;
                    GoldInapp.Instance.UpdateCrystal(1, CollectCrystal.DailyGift);
                }
                ItemManager.Instance.UpdateNumShield();
                break;
            case 4:
                ItemManager.numBoom++;
                if (ItemManager.vip > 8)
                    ItemManager.numBoom++;
                ItemManager.Instance.UpdateNumBoom();
                break;
            case 5:
                PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
                if (ItemManager.vip > 8)
                {
                    PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
                }
                break;
            case 6:
                GoldInapp.Instance.UpdateCrystal(2, CollectCrystal.DailyGift);
                ItemManager.numLife++;

                if (ItemManager.vip > 8)
                {
                    GoldInapp.Instance.UpdateCrystal(2, CollectCrystal.DailyGift);
                    ItemManager.numLife++;
                }
                ItemManager.Instance.UpdateNumLife();
                break;
        }
        // The sale pack and the analytics log run only after the hide completes.
        Hide(delegate
        {
            HomeController.Instance.ActiveSalePack(false);
            FirebaseAnalytics.LogEvent("DailyGift", "Value", HomeController.dayReturn);
        });
    }
}
