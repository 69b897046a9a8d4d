/*
 * A shop button that trades crystals for gold or for a pack of items. Start writes valueBuy into
 * txtPrice. ClickExchange checks the crystal balance and shows a confirm dialog, and only its
 * confirm callback grants the reward and then deducts the crystals. When the balance is too low,
 * the confirm dialog instead leads to DialogInapp.Show(3).
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class ExchangeItemButton : MonoBehaviour
{
    public Text txtPrice;
    /// <summary>
    /// Crystal cost, both shown on the button and deducted on confirm.
    /// </summary>
    public int valueBuy;
    /// <summary>
    /// Gold granted for GOLD exchanges only; ITEM exchanges ignore it and grant a fixed 10.
    /// </summary>
    public int valueGet;
    public TypeExchange type;
    public TypeItem typeItem;

    private void Start()
    {
        txtPrice.text = valueBuy.ToString();
    }

    public void ClickExchange()
    {
        // The balance is read when the button is pressed, before the confirm dialog opens.
        if (Singleton<GoldInapp>.Instance.CheckCrystal(valueBuy))
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_do_you_buy_item),
                () =>
            {
                switch (type)
                {
                    case TypeExchange.GOLD:
                        // Gold is added and shown first, then the crystals are subtracted by
                        // passing the negated cost to UpdateCrystal.
                        Singleton<GoldInapp>.Instance.UpdateGold(valueGet, CollectGold.ShopExchange);
                        UIRewardAll.instance.ShowGold(valueGet, false);
                        Singleton<GoldInapp>.Instance.UpdateCrystal(-valueBuy, SpendCrystal.ExchangeGold);
                        break;
                    case TypeExchange.ITEM:
                        CheckBuyItem();
                        // Crystals are deducted after CheckBuyItem, even for a typeItem outside
                        // its five cases, which grants nothing.
                        Singleton<GoldInapp>.Instance.UpdateCrystal(-valueBuy, SpendCrystal.ExchangeItem);
                        break;
                }
            }, null, string.Empty);
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal),
                () =>
            {
                SingletonPopup<DialogInapp>.Instance.Show(3);

            }, null, string.Empty);
        }
    }

    /// <summary>
    /// For each supported item type, adds 10 to the matching static counter, refreshes it through
    /// ItemManager, and shows a reward popup from parallel arrays holding one item id and the
    /// amount 10.
    /// </summary>
    private void CheckBuyItem()
    {
        switch (typeItem)
        {
            case TypeItem.POWER:
                ItemManager.numPower += 10;
                ItemManager.Instance.UpdateNumPower();
                UIRewardAll.instance.ShowItem(new[] { 3 }, new[] { 10 }, false);
                break;

            case TypeItem.SUPER:
                ItemManager.numSuper += 10;
                ItemManager.Instance.UpdateNumSuper();
                UIRewardAll.instance.ShowItem(new[] { 4 }, new[] { 10 }, false);
                break;

            case TypeItem.HEART:
                ItemManager.numLife += 10;
                ItemManager.Instance.UpdateNumLife();
                UIRewardAll.instance.ShowItem(new[] { 6 }, new[] { 10 }, false);
                break;

            case TypeItem.SHIELD:
                ItemManager.numShield += 10;
                ItemManager.Instance.UpdateNumShield();
                UIRewardAll.instance.ShowItem(new[] { 5 }, new[] { 10 }, false);
                break;

            case TypeItem.BOMB:
                ItemManager.numBoom += 10;
                ItemManager.Instance.UpdateNumBoom();
                UIRewardAll.instance.ShowItem(new[] { 7 }, new[] { 10 }, false);
                break;
        }
    }
}
