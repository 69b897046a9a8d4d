/*
 * Runs the third clan market slot, whose offers cost gold or crystal and include chests, a ticket,
 * crystal and clan gold. ResetPack rolls a row of indexPack3 and a price column, saves both to
 * PlayerPrefs and shows the offer; InitPack rebuilds it from the saved indexes. Buy checks the
 * balance in the offer's currency, then AddItem grants the item. Most items are charged and locked
 * at once, but clan gold goes through a server request and is charged only in CallBackBuyGold when
 * the reply succeeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PackMarketClan3 : MonoBehaviour
{
    /// <summary>
    /// currentType, currentPrice and typeMoney are set together by InitPack or ResetPack and read
    /// by Buy, AddItem and the callbacks.
    /// </summary>
    private MarketPack3 currentType;
    private int currentPrice;
    private TypeMoney typeMoney;
    public Sprite sprGold;
    public Sprite sprCrystal;
    public Text pricePack;
    public List<Sprite> sprType = new List<Sprite>();
    public Image type;
    public Image typePrice;
    public Text value;
    public GameObject CanNotBuy;

    /// <summary>
    /// Each row is one offer: column 0 is the amount shown, columns 1 to 3 are its three possible
    /// prices. Example: row 4 with price column 2 shows "2" at 15,000.
    /// </summary>
    public int[,] indexPack3 =
    {
        {1,4,5,6},
        {1,10,12,14},
        {2,8,10,12},
        {1,5000,7000,9000},
        {2,10000,15000,20000},
        {3,15000,22000,30000},
        {5,10000,20000,30000},
        {10,10000,20000,30000},
        {15,20000,30000,40000},
        {5,1,2,3},
        {10,1,2,3},
        {15,2,3,4}
    };
    
    public void InitPack(bool isBuy = false)
    {
        int idType = PlayerPrefs.GetInt("ClanMarket3T", 0);
        // The price column defaults to 1, because column 0 holds the shown amount, not a price.
        int idPrice = PlayerPrefs.GetInt("ClanMarket3P", 1);
        currentType = (MarketPack3)idType;
        Debug.Log(currentType);
        typeMoney = CheckTypeMoney(currentType);
        // The charge and the price text read the same cell, so the shown price is the one charged.
        currentPrice = indexPack3[idType, idPrice];
        // Unguarded index: sprType needs an entry for every row index 0 to 11.
        type.sprite = sprType[idType];
        value.text = indexPack3[idType,0].ToString();
        pricePack.text = indexPack3[idType, idPrice].ToString("N0");
        // A typeMoney integer value of 0 picks the gold icon; any other value picks crystal.
        if ((int)typeMoney == 0)
        {
            typePrice.sprite = sprGold;
        }
        else
        {
            typePrice.sprite = sprCrystal;
        }
        typePrice.SetNativeSize();
        CanNotBuy.SetActive(isBuy);
    } 
    
    public void ResetPack(bool isBuy = false)
    {
        // Row 0 to 11 and price column 1 to 3, upper bounds exclusive, which keeps the price off
        // column 0.
        int idType = UnityEngine.Random.RandomRange(0, 12);
        int idPrice = UnityEngine.Random.RandomRange(1, 4);
        PlayerPrefs.SetInt("ClanMarket3T", idType);
        PlayerPrefs.SetInt("ClanMarket3P", idPrice);
        currentType =(MarketPack3) idType;
        Debug.Log(currentType);
        // Currency comes from the item type rather than PlayerPrefs, so both InitPack and
        // ResetPack recompute it.
        typeMoney = CheckTypeMoney(currentType);
        currentPrice = indexPack3[idType, idPrice];
        type.sprite = sprType[idType];
        value.text = indexPack3[idType,0].ToString();
        pricePack.text = indexPack3[idType, idPrice].ToString("N0");
        if ((int)typeMoney == 0)
        {
            typePrice.sprite = sprGold;
        }
        else
        {
            typePrice.sprite = sprCrystal;
        }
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
      // Only the balance is checked here; the deduction happens inside AddItem or, for clan gold,
      // in CallBackBuyGold.
      if ((int)typeMoney == 0)
      {
          if (Singleton<GoldInapp>.Instance.CheckGold(currentPrice))
          {
              AddItem(currentType);
          }
          else
          {
              ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(
                  Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                  () =>
                  {
                      ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show();
                  },null,string.Empty);
          }
      }
      else
      {
          // Crystal offers check the crystal balance against the same currentPrice.
          if (Singleton<GoldInapp>.Instance.CheckCrystal(currentPrice))
          {
              AddItem(currentType);
          }
          else
          {
              ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(
                  Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal),
                  () =>
                  {
                     ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show();
                  },null,string.Empty);
          }
      }
    }

    private void AddItem(MarketPack3 data)
    {
        // Chest and ticket cases deduct crystal; crystal cases deduct gold and add 1, 2 or 3
        // crystal; each then locks the slot, shows the reward and saves the bought flag. Clan gold
        // cases only show a waiting popup and send a request.
        switch (data)
        {
            case MarketPack3.EpicChest:
                Singleton<ItemManager>.Instance.AddEpicChest(1);
                Singleton<GoldInapp>.Instance.UpdateCrystal(-currentPrice, SpendCrystal.ClanMarket);
                CanNotBuy.SetActive(true);
                int[] _typeIcon1 = {25};
                int[] _counts1 = {1};
                UIRewardAll.instance.ShowItem(_typeIcon1, _counts1, false, false, 0, null, 0);
                PlayerPrefs.SetInt("IsBuyPack3ClanMarket",1);
                break;
            case MarketPack3.NormalChest:
                Singleton<ItemManager>.Instance.AddNormalChest(1);
                Singleton<GoldInapp>.Instance.UpdateCrystal(-currentPrice, SpendCrystal.ClanMarket);
                CanNotBuy.SetActive(true);
                int[] _typeIcon2 = {24};
                int[] _counts2 = {1};
                UIRewardAll.instance.ShowItem(_typeIcon2, _counts2, false, false, 0, null, 0);
                PlayerPrefs.SetInt("IsBuyPack3ClanMarket",1);
                break;
            case MarketPack3.DroneTicket:
                Singleton<ItemManager>.Instance.SetTicketMiniship(2);
                Singleton<GoldInapp>.Instance.UpdateCrystal(-currentPrice, SpendCrystal.ClanMarket);
                CanNotBuy.SetActive(true);
                int[] _typeIcon3 = {34};
                int[] _counts3 = {2};
                UIRewardAll.instance.ShowItem(_typeIcon3, _counts3, false, false, 0, null, 0);
                PlayerPrefs.SetInt("IsBuyPack3ClanMarket",1);
                break;
            case MarketPack3.Crystal1:
                Singleton<GoldInapp>.Instance.UpdateCrystal(1, CollectCrystal.ClanMarket);
                Singleton<GoldInapp>.Instance.UpdateGold(-currentPrice, SpendGold.ClanMarket);
                int[] _typeIcon4 = {2};
                int[] _counts4 = {1};
                UIRewardAll.instance.ShowItem(_typeIcon4, _counts4, false, false, 0, null, 0);
                CanNotBuy.SetActive(true);
                PlayerPrefs.SetInt("IsBuyPack3ClanMarket",1);
                break;
            case MarketPack3.Crystal2:
                Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.ClanMarket);
                Singleton<GoldInapp>.Instance.UpdateGold(-currentPrice, SpendGold.ClanMarket);
                int[] _typeIcon5 = {2};
                int[] _counts5 = {2};
                UIRewardAll.instance.ShowItem(_typeIcon5, _counts5, false, false, 0, null, 0);
                CanNotBuy.SetActive(true);
                PlayerPrefs.SetInt("IsBuyPack3ClanMarket",1);
                break;
            case MarketPack3.Crystal3:
                Singleton<GoldInapp>.Instance.UpdateCrystal(3, CollectCrystal.ClanMarket);
                Singleton<GoldInapp>.Instance.UpdateGold(-currentPrice, SpendGold.ClanMarket);
                CanNotBuy.SetActive(true);
                int[] _typeIcon6 = {2};
                int[] _counts6 = {3};
                UIRewardAll.instance.ShowItem(_typeIcon6, _counts6, false, false, 0, null, 0);
                PlayerPrefs.SetInt("IsBuyPack3ClanMarket",1);
                break;
            case MarketPack3.ClanGold5Crystal:
                ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
                // The same method name is passed twice; C# binds each argument to the overload
                // whose parameter type fits that delegate, int for the granted amount and string
                // for the error text.
                DungRequestBehaviour.mBuyClanGold.Request(5,CallBackBuyGold,CallBackBuyGold);
                break;
            case MarketPack3.ClanGold5Gold:
                ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
                // Gold and crystal variants send the same amount; only the currency charged later
                // in CallBackBuyGold differs.
                DungRequestBehaviour.mBuyClanGold.Request(5,CallBackBuyGold,CallBackBuyGold);
                break;
            case MarketPack3.ClanGold10Crystal:
                ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
                DungRequestBehaviour.mBuyClanGold.Request(10,CallBackBuyGold,CallBackBuyGold);
                break;
            case MarketPack3.ClanGold10Gold:
                ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
                DungRequestBehaviour.mBuyClanGold.Request(10,CallBackBuyGold,CallBackBuyGold);
                break;
            case MarketPack3.ClanGold15Crystal:
                ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
                DungRequestBehaviour.mBuyClanGold.Request(15,CallBackBuyGold,CallBackBuyGold);
                break;
            case MarketPack3.ClanGold15Gold:
                ABIPlugins.SingletonPopup<UIWating>.Instance.Show();
                DungRequestBehaviour.mBuyClanGold.Request(15,CallBackBuyGold , CallBackBuyGold);
                break;
        }
    }

    /// <summary>
    /// The listed types (crystal-priced clan gold, the ticket and both chests) cost crystal; every
    /// other type, including the crystal packs, costs gold.
    /// </summary>
    private TypeMoney CheckTypeMoney(MarketPack3 data)
    {
        TypeMoney dataTypeMoney;
        if (data == MarketPack3.ClanGold5Crystal ||data == MarketPack3.ClanGold10Crystal ||data == MarketPack3.ClanGold15Crystal ||
            data == MarketPack3.ClanGold5Crystal ||data ==  MarketPack3.DroneTicket ||data == MarketPack3.EpicChest || data == MarketPack3.NormalChest)
        {
            dataTypeMoney = TypeMoney.Crystal;
        }
        else
        {
            dataTypeMoney = TypeMoney.Gold;
        }
        return dataTypeMoney;
    }
    
    #region API
    
    /// <summary>
    /// Error path of the clan gold request: hides the waiting popup with the message, charges
    /// nothing and leaves the slot buyable.
    /// </summary>
    private void CallBackBuyGold(string result)
    {
        ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(result);
    }
    
    /// <summary>
    /// Success path: the returned amount is added to the cached clan gold and the clan home display
    /// is refreshed before the price is taken in the offer's currency.
    /// </summary>
    private void CallBackBuyGold(int result)
    {
        ABIPlugins.SingletonPopup<UIWating>.Instance.Hide();
        GAMESTATE.clanInfo.clanGold += result;
        Singleton<ClanHomeManager>.Instance.UpdateClanGold();
        if ((int)typeMoney == 0)
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-currentPrice, SpendGold.ClanMarket);
        }
        else
        {
            Singleton<GoldInapp>.Instance.UpdateCrystal(-currentPrice, SpendCrystal.ClanMarket);
        }
        int[] _typeIcon8 = {43};
        // The popup shows the amount the server returned, not the table's column 0 value.
        int[] _counts8 = {result};
        UIRewardAll.instance.ShowItem(_typeIcon8, _counts8, false, false, 0, null, 0);
        CanNotBuy.SetActive(true);
        // The purchase is recorded only after the server confirmed it.
        PlayerPrefs.SetInt("IsBuyPack3ClanMarket", 1);
    }
    #endregion
}
