/*
 * Runs a clan market slot that sells one spaceship item for gold at a randomly rolled count and
 * price. ResetPack rolls an item index and a price index and saves both to PlayerPrefs, and
 * InitPack rebuilds the same offer from those saved indexes, so the offer survives restarts.
 * ConfirmBuy opens a confirmation whose confirm action is Buy, which charges gold, grants the item
 * through AddItem and marks the slot as bought.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PackMarketClan1 : MonoBehaviour
{
    /// <summary>
    /// currentPack and currentPrice hold the offer last loaded or rolled and are what Buy uses;
    /// until InitPack or ResetPack runs, the price is 0.
    /// </summary>
    private MarketPack1 currentPack;
    private int currentPrice;
    public Image type;
    public Text value;
    public List<Sprite> sprType = new List<Sprite>();
    public Text pricePack;
    public GameObject CanNotBuy;
    /// <summary>
    /// Count shown for item indexes 0 to 6; AddItem grants its own fixed amounts rather than
    /// reading this array.
    /// </summary>
    private int[] indexPack1 = { 4, 3, 3, 2, 2, 1, 1 };
    private int[] pricePack1 = { 4000, 5000, 6000 };
    public void InitPack(bool isBuy = false)
    {
        // Missing keys default to index 0, giving the first item at a price of 4,000.
        int idType = PlayerPrefs.GetInt("ClanMarket1T", 0);
        int idPrice = PlayerPrefs.GetInt("ClanMarket1P", 0);
        currentPack =(MarketPack1) idType;
        currentPrice = pricePack1[idPrice];
        // A sprite list shorter than the index leaves the previous sprite in place instead of
        // throwing.
        if (idType < sprType.Count)
        {
            type.sprite = sprType[idType];
        }
        // Example: idType 3 and idPrice 2 show "x2" and "6,000", since N0 adds the culture's group
        // separator.
        value.text = "x" + indexPack1[idType].ToString("N0");
        pricePack.text = pricePack1[idPrice].ToString("N0");
        // isBuy comes from the caller; the saved IsBuyPack1ClanMarket flag is not read in this
        // class.
        CanNotBuy.SetActive(isBuy);
    }

    public void ResetPack(bool isBuy = false)
    {
        // Integer Random.Range excludes its upper bound, so the item index is 0 to 6 and the price
        // index 0 to 2, matching both array lengths.
        int idType = UnityEngine.Random.RandomRange(0, 7);
        int idPrice = UnityEngine.Random.RandomRange(0, 3);
        PlayerPrefs.SetInt("ClanMarket1T", idType);
        PlayerPrefs.SetInt("ClanMarket1P", idPrice);
        currentPack = (MarketPack1)idType;
        currentPrice = pricePack1[idPrice];
        if (idType < sprType.Count)
        {
            type.sprite = sprType[idType];
        }
        value.text = "x" + indexPack1[idType].ToString("N0");
        pricePack.text = pricePack1[idPrice].ToString("N0");
        CanNotBuy.SetActive(isBuy);
    }

    public void ConfirmBuy()
    {
        // The second action is an empty cancel; the last argument is the localized clan_txt01
        // text.
        ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(
            Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_do_you_buy_item),
            Buy, 
            () =>{},
            Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt01"));
    } 
    public void Buy()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Gold is checked, then deducted, and only then is the item granted and the slot locked.
        if (Singleton<GoldInapp>.Instance.CheckGold(currentPrice))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-currentPrice, SpendGold.ClanMarket);
            AddItem(currentPack);
            CanNotBuy.SetActive(true);
            PlayerPrefs.SetInt("IsBuyPack1ClanMarket",1);
        }
        else
        {
            // Not enough gold: nothing is charged, and confirming this dialog opens the in-app
            // purchase dialog.
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(
                Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                () => { ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(); },null,string.Empty);
        }
    }

    private void AddItem(MarketPack1 data)
    {
        // Each case adds a fixed amount to its own NumSpaceship PlayerPrefs counter and shows the
        // same count in the reward popup; a value with no case grants nothing.
        switch (data)
        {
            case MarketPack1.SpaceShip4:
                PlayerPrefs.SetInt("NumSpaceship4",PlayerPrefs.GetInt("NumSpaceship4",0) +4);
                int[] _typeIcon1 = { 10};
                int[] _counts1 = { 4};
                UIRewardAll.instance.ShowItem(_typeIcon1, _counts1, false, false, 0, null, 0);
                break;
            case MarketPack1.SpaceShip5:
                PlayerPrefs.SetInt("NumSpaceship5",PlayerPrefs.GetInt("NumSpaceship5",0) +3);
                int[] _typeIcon2 = { 11};
                int[] _counts2 = { 3};
                UIRewardAll.instance.ShowItem(_typeIcon2, _counts2, false, false, 0, null, 0);
                break;
            case MarketPack1.SpaceShip6:
                PlayerPrefs.SetInt("NumSpaceship6",PlayerPrefs.GetInt("NumSpaceship6",0) +3);
                int[] _typeIcon3 = { 12};
                int[] _counts3 = { 3};
                UIRewardAll.instance.ShowItem(_typeIcon3, _counts3, false, false, 0, null, 0);
                break;
            case MarketPack1.SpaceShip7:
                PlayerPrefs.SetInt("NumSpaceship7",PlayerPrefs.GetInt("NumSpaceship7",0) +2);
                int[] _typeIcon4 = { 13 };
                int[] _counts4 = { 2 };
                UIRewardAll.instance.ShowItem(_typeIcon4, _counts4, false, false, 0, null, 0);
                break;
            case MarketPack1.SpaceShip8:
                PlayerPrefs.SetInt("NumSpaceship8",PlayerPrefs.GetInt("NumSpaceship8",0) +2);
                int[] _typeIcon5 = { 14 };
                int[] _counts5 = { 2 };
                UIRewardAll.instance.ShowItem(_typeIcon5, _counts5, false, false, 0, null, 0);
                break;
            case MarketPack1.SpaceShip9:
                PlayerPrefs.SetInt("NumSpaceship9",PlayerPrefs.GetInt("NumSpaceship9",0) +1);
                int[] _typeIcon6 = { 15 };
                int[] _counts6 = { 1 };
                UIRewardAll.instance.ShowItem(_typeIcon6, _counts6, false, false, 0, null, 0);
                break;
            case MarketPack1.SpaceShip10:
                PlayerPrefs.SetInt("NumSpaceship10",PlayerPrefs.GetInt("NumSpaceship10",0) +1);
                int[] _typeIcon7 = { 16 };
                int[] _counts7 = { 1 };
                UIRewardAll.instance.ShowItem(_typeIcon7, _counts7, false, false, 0, null, 0);
                break;
        }
    }
}
