/*
 * Runs a clan market slot that sells one consumable item for gold. ResetPack rolls an item index
 * and a price index, saves them to PlayerPrefs and shows the offer; InitPack shows the saved offer
 * again. ConfirmBuy routes to Buy, which charges gold before AddItem raises the matching
 * ItemManager count and refreshes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PackMarketClan2 : MonoBehaviour
{
    private MarketPack2 currentType;
    private int currentPrice;
    public Image type;
    public Text value;
    public List<Sprite> sprType = new List<Sprite>();
    public Text pricePack;
    public GameObject CanNotBuy;
    /// <summary>
    /// Counts shown for item indexes 0 to 4; AddItem grants its own fixed amounts.
    /// </summary>
    private int[] indexPack2 = { 8, 4, 2, 2, 3 };
    private int[] pricePack2 = { 4000, 5000, 6000 };
    
    public void InitPack(bool isBuy = false)
    {
        // Unsaved keys give index 0 for both item and price.
        int idType = PlayerPrefs.GetInt("ClanMarket2T", 0);
        int idPrice = PlayerPrefs.GetInt("ClanMarket2P", 0);
        currentType = (MarketPack2)idType;
        currentPrice = pricePack2[idPrice];
        if (idType < sprType.Count)
        {
            type.sprite = sprType[idType];
        }
        // Example: idType 0 and idPrice 1 show "x8" at "5,000".
        value.text = "x" + indexPack2[idType].ToString("N0");
        pricePack.text = pricePack2[idPrice].ToString("N0");
        CanNotBuy.SetActive(isBuy);
    }

    public void ResetPack(bool isBuy = false)
    {
        // Upper bounds are exclusive: item 0 to 4, price 0 to 2.
        int idType = UnityEngine.Random.RandomRange(0, 5);
        int idPrice = UnityEngine.Random.RandomRange(0, 3);
        PlayerPrefs.SetInt("ClanMarket2T", idType);
        PlayerPrefs.SetInt("ClanMarket2P", idPrice);
        currentType = (MarketPack2)idType;
        currentPrice = pricePack2[idPrice];
        if (idType < sprType.Count)
        {
            type.sprite = sprType[idType];
        }
        value.text = "x" + indexPack2[idType].ToString("N0");
        pricePack.text = pricePack2[idPrice].ToString("N0");
        CanNotBuy.SetActive(isBuy);
    }
    
    public void ConfirmBuy()
    {
        ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(
            Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_do_you_buy_item),
            Buy, 
            () =>{},
            Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt01"));
    } 
    public void Buy()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Charge first, grant second, then lock the slot and store the purchase flag.
        if (Singleton<GoldInapp>.Instance.CheckGold(currentPrice))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-currentPrice, SpendGold.ClanMarket);
            AddItem(currentType);
            CanNotBuy.SetActive(true);
            PlayerPrefs.SetInt("IsBuyPack2ClanMarket",1);
        }
        else
        {
            // Confirming this dialog opens the in-app purchase dialog; nothing is charged and the
            // slot stays buyable.
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(
                Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                () =>
                {
                    ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show();
                },null,string.Empty);
        }
    }

    private void AddItem(MarketPack2 data)
    {
        // Each case shows the reward popup, adds to a static ItemManager count, then calls the
        // matching Update method on the ItemManager instance so the new count is applied.
        switch (data)
        {
            case MarketPack2.Power:
                int[] _typeIcon1 = {3};
                int[] _counts1 = {8};
                UIRewardAll.instance.ShowItem(_typeIcon1, _counts1, false, false, 0, null, 0);
                ItemManager.numPower += 8;
                Singleton<ItemManager>.Instance.UpdateNumPower();
                break;
            case MarketPack2.Super:
                int[] _typeIcon2 = {4};
                int[] _counts2 = {4};
                UIRewardAll.instance.ShowItem(_typeIcon2, _counts2, false, false, 0, null, 0);
                ItemManager.numSuper += 4;
                Singleton<ItemManager>.Instance.UpdateNumSuper();
                break;
            case MarketPack2.Heart:
                int[] _typeIcon3 = {6};
                int[] _counts3 = {2};
                UIRewardAll.instance.ShowItem(_typeIcon3, _counts3, false, false, 0, null, 0);
                ItemManager.numLife += 2;
                Singleton<ItemManager>.Instance.UpdateNumLife();
                break;
            case MarketPack2.Bomb:
                int[] _typeIcon4 = {33};
                int[] _counts4 = {2};
                UIRewardAll.instance.ShowItem(_typeIcon4, _counts4, false, false, 0, null, 0);
                ItemManager.numBoom += 2; 
                Singleton<ItemManager>.Instance.UpdateNumBoom();
                break;
            case MarketPack2.Shield:
                int[] _typeIcon5 = {5};
                int[] _counts5 = {3};
                UIRewardAll.instance.ShowItem(_typeIcon5, _counts5, false, false, 0, null, 0);
                ItemManager.numShield += 3;
                Singleton<ItemManager>.Instance.UpdateNumShield();
                break;
        }
    }
}
