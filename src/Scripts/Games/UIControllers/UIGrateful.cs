/*
 * Runs a timed reward offer whose three tiers unlock as the player gains VIP points after the
 * offer first opens. The first Start saves an end time of time_grateful hours from now and a VIP
 * baseline. Later Starts reload that end time, and the points counted are current VIP minus the
 * baseline. Update shows the remaining time each frame; once it leaves the valid range, it ends
 * the offer by setting FIRST_BUY_INAPP to 2 and swapping the home buttons. ClickReward grants one
 * of three gifts per tier, writes that tier's claim flag and redraws it through SetStateClaim.
 */
using System;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class UIGrateful : SingletonPopup<UIGrateful> {
    
	public Text txtTime, txtChoose1, txtChoose2, txtChoose3;
    public Button btnLater;
    public GameObject disableTier1, disableTier2, disableTier3, disableInfo2, disableInfo3;
    public Image imgProgress;
    /// <summary>
    /// This holds the offer's end time, not its start; Update counts down toward it.
    /// </summary>
    DateTime startTime;
    TimeSpan countTime, countTimeNew;

    /// <summary>
    /// VIP points gained since the offer first opened; tier 2 needs 5 and tier 3 needs 15.
    /// </summary>
    int countVipPoint;
    // Use this for initialization
    void Start () 
    {
        btnLater.onClick.AddListener(delegate { ClickLater(); });
        // ShowGrateful ensures the end time and VIP baseline are written once per install, so
        // reopening the popup resumes the same countdown.
        if (PlayerPrefs.GetInt("ShowGrateful", 0) == 0)
        {
            // Example: time_grateful 24 gives 86400 seconds, so the offer ends one day after it
            // first opens.
            startTime = Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(ItemManager.time_grateful * 3600);
            Singleton<ItemManager>.Instance.WriteTimestamp("CountDownGrateful", startTime);
            PlayerPrefs.SetInt("SaveVipPoint", DecodeData.Get(GAMESTATE.VIP_POINT, 0));
            PlayerPrefs.SetInt("ShowGrateful", 1);
        }
        else
        {
            startTime = Singleton<ItemManager>.Instance.ReadTimestamp("CountDownGrateful", Singleton<TimeFromToGoogle>.Instance.Now());
        }

        // SaveVipPoint reads as 0 if missing. Example: VIP 12 now and 4 at first open gives 8,
        // which opens tier 2 but not tier 3.
        countVipPoint = DecodeData.Get(GAMESTATE.VIP_POINT, 0) - PlayerPrefs.GetInt("SaveVipPoint");

        for (int i = 1; i <= 3; i++)
        {
            SetStateClaim(i);
        }
        // The bar fills against the tier 3 target of 15, so 8 points gives about 0.53;
        // Image.fillAmount clamps values above 1.
        imgProgress.fillAmount = (float)countVipPoint / 15;

        // CheckGrateful runs on every Start, after the end time and tier states are set.
        Singleton<HomeController>.Instance.CheckGrateful();
    }
    /// <summary>
    /// update thoi gian
    /// </summary>
    void Update()
    {
        countTime = startTime - Singleton<TimeFromToGoogle>.Instance.Now();

        // Remaining time must lie strictly between zero and the full offer length. An expired
        // countdown, or one longer than the offer (such as after the clock moves back), ends the
        // offer.
        if (countTime.TotalSeconds > 0 && countTime.TotalSeconds < ItemManager.time_grateful * 3600)
        {
            countTimeNew = startTime - Singleton<TimeFromToGoogle>.Instance.Now();

            // Only the Hours, Minutes and Seconds components are shown; days are not included.
            txtTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", countTimeNew.Hours, countTimeNew.Minutes, countTimeNew.Seconds);
        }
        else
        {
            // Ending writes FIRST_BUY_INAPP = 2, hides the home button for this offer and shows
            // the mail button before closing the popup.
            DecodeData.Set(GAMESTATE.FIRST_BUY_INAPP, 2);
            
			Singleton<HomeController>.Instance.btnGrateful.gameObject.SetActive(false);
            Singleton<HomeController>.Instance.btnMail.SetActive(true);

			Hide();
        }
    }
    /// <summary>
    /// xu i click btn later
    /// </summary>
    void ClickLater()
    {
        SoundManager.instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }
    /// <summary>
    /// Set trang thai claimed cua togift
    /// </summary>
    void SetStateClaim(int index)
    {
        // Once claimed, a tier shows Claimed with its disable overlay on. Otherwise tier 1 is
        // always choosable, and tiers 2 and 3 depend on countVipPoint.
        switch (index)
        {
            case 1:
                if (PlayerPrefs.GetInt("ClaimGrateful1", 0) == 1)
                {
                    txtChoose1.text = "Claimed";
                    disableTier1.SetActive(true);
                }
                else
                {
                    txtChoose1.text = "Choose 1 Gift";
                    disableTier1.SetActive(false);
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("ClaimGrateful2", 0) == 1)
                {
                    txtChoose2.text = "Claimed";
                    disableTier2.SetActive(true);
                    disableInfo2.SetActive(false);
                }
                else
                {
                    if (countVipPoint >= 5)
                    {
                        txtChoose2.text = "Choose 1 Gift";
                        disableTier2.SetActive(false);
                        disableInfo2.SetActive(false);
                    }
                    else
                    {
                        // With no store price for pack9sale the label falls back to a fixed dollar
                        // text, and the info object is turned on instead of the tier overlay.
                        if (Singleton<InAppManager>.Instance.GetPrice("pack9sale") == null)
                        {
                            txtChoose2.text = "More 5$"; 
                        }
                        else
                        {
                            txtChoose2.text = "More " + Singleton<InAppManager>.Instance.GetPrice("pack9sale"); 
                        }
                        disableTier2.SetActive(false);
                        disableInfo2.SetActive(true);
                    }
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt("ClaimGrateful3", 0) == 1)
                {
                    txtChoose3.text = "Claimed";
                    disableTier3.SetActive(true);
                    disableInfo3.SetActive(false);
                }
                else
                {
                    if (countVipPoint >= 15)
                    {
                        txtChoose3.text = "Choose 1 Gift";
                        disableTier3.SetActive(false);
                        disableInfo3.SetActive(false);
                    }
                    else
                    {
                        if (Singleton<InAppManager>.Instance.GetPrice("pack121sale") == null)
                        {
                            txtChoose3.text = "More 15$";
                        }
                        else
                        {
                            txtChoose3.text = "More " + Singleton<InAppManager>.Instance.GetPrice("pack121sale");
                        }
                        disableTier3.SetActive(false);
                        disableInfo3.SetActive(true);
                    }
                }
                break;
            default:
                break;
        }
    }

    public void ClickReward(int index)
    {
        // Indexes 1 to 9 map to tier (index - 1) / 3 + 1 and option (index - 1) % 3 + 1; for
        // example, 5 is tier 2 option 2, which pays 10 crystals. Analytics receive the same tier
        // and option. This method grants without checking claim flags or VIP points itself.
        switch (index)
        {
            case 1:
                Singleton<GoldInapp>.Instance.UpdateGold(6000, CollectGold.Grateful);
                UIRewardAll.instance.ShowGold(6000, false);
                PlayerPrefs.SetInt("ClaimGrateful1", 1);
                SetStateClaim(1);
                Singleton<AnalysticManager>.Instance.GratefulClaimSuccess(1, 1);
                break;
            case 2:
                Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.Grateful);
                UIRewardAll.instance.ShowCrystal(2, false);
                PlayerPrefs.SetInt("ClaimGrateful1", 1);
                SetStateClaim(1);
                Singleton<AnalysticManager>.Instance.GratefulClaimSuccess(1, 2);
                break;
            case 3:
                Singleton<ItemManager>.Instance.AddNormalChest(1, CollectChest.Grateful);
                UIRewardAll.instance.ShowItem(new int[]{(int)ITEM.CHEST}, new int[] { 1 }, false, false, 0);
                PlayerPrefs.SetInt("ClaimGrateful1", 1);
                SetStateClaim(1);
                Singleton<AnalysticManager>.Instance.GratefulClaimSuccess(1, 3);
                break;
            case 4:
                Singleton<GoldInapp>.Instance.UpdateGold(30000, CollectGold.Grateful);
                UIRewardAll.instance.ShowGold(30000, false);
                PlayerPrefs.SetInt("ClaimGrateful2", 1);
                SetStateClaim(2);
                Singleton<AnalysticManager>.Instance.GratefulClaimSuccess(2, 1);
                break;
            case 5:
                Singleton<GoldInapp>.Instance.UpdateCrystal(10, CollectCrystal.Grateful);
                UIRewardAll.instance.ShowCrystal(10, false);
                PlayerPrefs.SetInt("ClaimGrateful2", 1);
                SetStateClaim(2);
                Singleton<AnalysticManager>.Instance.GratefulClaimSuccess(2, 2);
                break;
            case 6:
                Singleton<ItemManager>.Instance.AddEpicChest(1, CollectChest.Grateful);
                UIRewardAll.instance.ShowItem(new int[]{(int)ITEM.CHEST_EPIC}, new int[] { 1 }, false, false, 0);
                PlayerPrefs.SetInt("ClaimGrateful2", 1);
                SetStateClaim(2);
                Singleton<AnalysticManager>.Instance.GratefulClaimSuccess(2, 3);
                break;
            case 7:
                // Raises the slow bullet card level to 2 only if it is lower, so a higher level is
                // kept.
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) < 2)
                {
                    DecodeData.Set(GAMESTATE.CARD_SLOW_BULLET, 2);
                }
                UIRewardAll.instance.ShowItem(new int[]{(int)ITEM.CARD_SLOW}, new int[] { 0 }, false, false, 0);
                PlayerPrefs.SetInt("ClaimGrateful3", 1);
                SetStateClaim(3);
                Singleton<AnalysticManager>.Instance.GratefulClaimSuccess(3, 1);
                break;
            case 8:
                Singleton<ItemManager>.Instance.SetTicketMiniship(10);
                UIRewardAll.instance.ShowItem(new int[]{(int)ITEM.TICKET}, new int[] { 10 }, false, false, 0);
                PlayerPrefs.SetInt("ClaimGrateful3", 1);
                SetStateClaim(3);
                Singleton<AnalysticManager>.Instance.GratefulClaimSuccess(3, 2);
                break;
            case 9:
                Singleton<ItemManager>.Instance.AddPiece(5);
                UIRewardAll.instance.ShowItem(new int[]{(int)ITEM.PIECE}, new int[] { 5 }, false, false, 0);
                PlayerPrefs.SetInt("ClaimGrateful3", 1);
                SetStateClaim(3);
                Singleton<AnalysticManager>.Instance.GratefulClaimSuccess(3, 3);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hides the base parameterless Show to add the success sound, then calls the base
    /// three-argument overload.
    /// </summary>
    public new void Show()
    {
        SoundManager.instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_SUCCESS);
        Show(null, true, null);
    }

    public void ClickShowEnough()
    {
        SoundManager.instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_SUCCESS);
        SingletonPopup<DialogInapp>.Instance.Show(3);
    }

}
