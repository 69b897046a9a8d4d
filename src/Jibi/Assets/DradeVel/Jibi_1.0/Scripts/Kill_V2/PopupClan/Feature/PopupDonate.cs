/*
 * Lets a member pick a gold amount and a crystal amount by stepping indexes through two fixed
 * lists, and previews the resulting clan gold. On confirm, it sends the donation to
 * ClanHomeManager and deducts both currencies. CheckList hides each left arrow at index 0 and each
 * right arrow at the last index, which keeps the arrow handlers inside the arrays. OnEnable sets
 * the lengths before CheckList reads them.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;


public class PopupDonate : PopupClan
{
    /// <summary>
    /// Ten gold choices from 10000 to 100000; the crystal list has eleven, 0 to 10.
    /// </summary>
    int[] listDonateGold = new int[] { 10000, 20000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000 };
    int[] listDonateCrystal = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9,10 };
    int lengthListDonateGold;
    int lengthListDonateCrystal;
    int currentIndexGold;
    /// <summary>
    /// Starts at the second crystal entry, 1 crystal, while gold starts at its first entry, 10000.
    /// </summary>
    int currentIndexCrystal = 1;
    public Button leftBtnGold;
    public Button rightBtnGold;
    public Text valueDonateGold;
    public Button leftBtnCrystal;
    public Button rightBtnCrystal;
    public Text valueDonateCrystal;
    public Text valueClanGold;
    public Button Donate;

    private void OnEnable()
    {
        // Unity calls OnEnable before Start, so the lengths are set before the first CheckList and
        // refreshed on every enable.
        lengthListDonateGold = listDonateGold.Length;
        lengthListDonateCrystal = listDonateCrystal.Length;
        CheckList();
    }
    private void Start()
    {
        leftBtnGold.onClick.AddListener(LeftBtnGold);
        rightBtnGold.onClick.AddListener(RightBtnGold);
        leftBtnCrystal.onClick.AddListener(LeftBtnCrystal);
        rightBtnCrystal.onClick.AddListener(RightBtnCrystal);
        Donate.onClick.AddListener(BtnDonate);
    }
    private void LeftBtnGold()
    {
        currentIndexGold--;
        valueDonateGold.text = listDonateGold[currentIndexGold].ToString("N0");
        // The clan gold preview is gold / 10000 plus two per crystal, so 30000 gold and 2 crystals
        // give 3 + 4 = 7.
        valueClanGold.text = ((listDonateGold[currentIndexGold] / 10000) + listDonateCrystal[currentIndexCrystal] * 2).ToString();
        CheckList();
    }

    private void RightBtnGold()
    {
        currentIndexGold++;
        valueDonateGold.text = listDonateGold[currentIndexGold].ToString("N0");
        valueClanGold.text = ((listDonateGold[currentIndexGold] / 10000) + listDonateCrystal[currentIndexCrystal] * 2).ToString();
        CheckList();
    }

    private void LeftBtnCrystal()
    {
        currentIndexCrystal--;
        valueDonateCrystal.text = listDonateCrystal[currentIndexCrystal].ToString();
        valueClanGold.text = ((listDonateGold[currentIndexGold] / 10000) + listDonateCrystal[currentIndexCrystal] * 2).ToString();
        CheckList();
    }

    private void RightBtnCrystal()
    {
        currentIndexCrystal++;
        valueDonateCrystal.text = listDonateCrystal[currentIndexCrystal].ToString();
        valueClanGold.text = ((listDonateGold[currentIndexGold] / 10000) + listDonateCrystal[currentIndexCrystal] * 2).ToString();
        CheckList();
    }
    
    /// <summary>
    /// Gold and crystal arrows are handled independently with the same three cases: first entry,
    /// last entry and in between.
    /// </summary>
    void CheckList()
    {
        if (currentIndexGold == 0)
        {
            leftBtnGold.gameObject.SetActive(false);
            rightBtnGold.gameObject.SetActive(true);
        }

        else if (currentIndexGold >= lengthListDonateGold - 1)
        {
            leftBtnGold.gameObject.SetActive(true);
            rightBtnGold.gameObject.SetActive(false);
        }
        else
        {
            leftBtnGold.gameObject.SetActive(true);
            rightBtnGold.gameObject.SetActive(true);
        }
        Debug.Log("crr" + currentIndexCrystal +"  lenght" + lengthListDonateCrystal);
        if(currentIndexCrystal ==0)
        {
            leftBtnCrystal.gameObject.SetActive(false);
            rightBtnCrystal.gameObject.SetActive(true);
        }
        else if (currentIndexCrystal >= lengthListDonateCrystal - 1)
        {
            leftBtnCrystal.gameObject.SetActive(true);
            rightBtnCrystal.gameObject.SetActive(false);
        }
        else
        {
            leftBtnCrystal.gameObject.SetActive(true);
            rightBtnCrystal.gameObject.SetActive(true);
        } 
    }

    public void BtnDonate()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        // Both balances are checked before anything is sent. A shortfall in either shows a confirm
        // dialog whose accept action opens the in-app dialog, with different arguments for crystal
        // and gold.
        if (Singleton<GoldInapp>.Instance.CheckGold(listDonateGold[currentIndexGold]))
        {
            if (Singleton<GoldInapp>.Instance.CheckCrystal(listDonateCrystal[currentIndexCrystal]))
            {
           
                // The clan is credited the gold plus 20000 per crystal, so 30000 gold and 2
                // crystals send 70000. The player's gold and crystal are then reduced by the
                // chosen amounts.
                Singleton<ClanHomeManager>.Instance.DonateClan((listDonateGold[currentIndexGold] +( listDonateCrystal[currentIndexCrystal] * 20000)));
                Singleton<GoldInapp>.Instance.UpdateGold(-listDonateGold[currentIndexGold], SpendGold.DonateClan);
                Singleton<GoldInapp>.Instance.UpdateCrystal(-listDonateCrystal[currentIndexCrystal], SpendCrystal.DonateClan);
            }
            else
            {
                SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), () =>
                {
                    SingletonPopup<DialogInapp>.Instance.Show(3, false);
                }, null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt120"));
            }
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
            {
                SingletonPopup<DialogInapp>.Instance.Show(0, true);
            }, null, TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt120"));  
        }
    }
}
