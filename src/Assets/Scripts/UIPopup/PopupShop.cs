/*
 * Runs the clan shop popup. Four tab buttons switch which of four market panels in ListMarket is
 * visible, and Purchase spends clan gold before granting a pack. A purchase takes two steps.
 * Purchase records the pack and the caller's callback in fields and sends the consume request with
 * both ConsumeGoldCallBack overloads. Only the bool overload with true runs AddItem, refreshes the
 * clan gold in ClanHomeManager and reports back. Rewards land in gold, crystals, skin and card
 * keys stored through DecodeData, or wings through ItemManager.
 */
using System;
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class PopupShop : PopupClan
{
    /// <summary>
    /// Set in Awake; with more than one PopupShop awake, Instance points to the last one.
    /// </summary>
    public static PopupShop Instance;
    public GridLayoutGroup gridSpecial;
    public GridLayoutGroup gridBasic;
    public GridLayoutGroup gridCard;
    public GridLayoutGroup gridSkin;
    public GridLayoutGroup gridTab;
    /// <summary>
    /// Pack of the purchase in flight. AddItem reads it from the gold callback, so a second
    /// Purchase before the first answers replaces it.
    /// </summary>
    private ClanMarket idPackPurchase;

    public Button btnSpecial;
    public Image imgSpecial;
    public Button btnSkin;
    public Image imgSkin;
    public Button btnCard;
    public Image imgCard;
    public Button btnOther;
    public Image imgOther;
    /// <summary>
    /// Sprite for the selected tab's image; inActive goes to the other three.
    /// </summary>
    public Sprite active;
    public Sprite inActive;

    /// <summary>
    /// Panels indexed by the integer value of TypeMarket. ClickBtn reads entries 0 to 3, so the
    /// list needs at least four.
    /// </summary>
    public List<GameObject> ListMarket = new List<GameObject>();

    public Text txtMyClanGold;

    /// <summary>
    /// Callback of the current Purchase; it is called only with true, after the item is granted.
    /// </summary>
    Action<bool> resultDone;
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // On iPad the tab cells grow to 240 by 65. The basic and skin grids scale by 1.15 and the
        // card grid by 1.3 on x and y, with z kept at 1. The basic, skin and special grids get
        // wider spacing.
        if (ItemManager.isIpad)
        {
            gridTab.cellSize = new Vector2(240f, 65f);

            gridBasic.spacing = new Vector2(40f, 30f);
            gridBasic.GetComponent<RectTransform>().localScale = new Vector3(1.15f, 1.15f, 1f);

            gridSkin.spacing = new Vector2(40f, 30f);
            gridSkin.GetComponent<RectTransform>().localScale = new Vector3(1.15f, 1.15f, 1f);

            gridCard.GetComponent<RectTransform>().localScale = new Vector3(1.3f, 1.3f, 1f);

            gridSpecial.spacing = new Vector2(50f, 0f);
        }
        // Shows clan gold with group separators and no decimals, e.g. 12345 reads as 12,345 under
        // an English culture. The text is written once, when the popup starts.
        txtMyClanGold.text = GAMESTATE.memberInfo.gold.ToString("N0");

        // Listeners are added in Start, which runs once per component, so each tab gets a single
        // handler.
        btnSpecial.onClick.AddListener(ClikSpecial);
        btnSkin.onClick.AddListener(ClikSkin);
        btnCard.onClick.AddListener(ClikCard);
        btnOther.onClick.AddListener(ClikOther);
    }

    /// <summary>
    /// Each tab handler marks its own image active and the other three inactive, then shows the
    /// matching panel through ClickBtn.
    /// </summary>
    private void ClikSpecial()
    {
        imgSpecial.sprite = active;
        imgSkin.sprite = inActive;
        imgCard.sprite = inActive;
        imgOther.sprite = inActive;

        ClickBtn(TypeMarket.Special);
    }

    private void ClikSkin()
    {
        imgSpecial.sprite = inActive;
        imgSkin.sprite = active;
        imgCard.sprite = inActive;
        imgOther.sprite = inActive;

        ClickBtn(TypeMarket.Skin);
    }

    private void ClikCard()
    {
        imgSpecial.sprite = inActive;
        imgSkin.sprite = inActive;
        imgCard.sprite = active;
        imgOther.sprite = inActive;

        ClickBtn(TypeMarket.Card);
    }

    private void ClikOther()
    {
        imgSpecial.sprite = inActive;
        imgSkin.sprite = inActive;
        imgCard.sprite = inActive;
        imgOther.sprite = active;

        ClickBtn(TypeMarket.Other);
    }

    /// <summary>
    /// Plays the click sound, then shows only the panel whose index equals the tab's enum value.
    /// For example, TypeMarket.Card shows ListMarket[(int)TypeMarket.Card] and hides the others,
    /// and a value outside 0 to 3 hides all four.
    /// </summary>
    void ClickBtn(TypeMarket data)
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        for (int i = 0; i < 4; i++)
        {
            if ((int)data == i)
            {
                ListMarket[i].SetActive(true);
            }
            else
            {
                ListMarket[i].SetActive(false);
            }
        }
    }

    public void Show()
    {
        base.Show();
    }

    /// <summary>
    /// Starts a purchase. The price goes to the consume-clan-gold request with both callback
    /// overloads, and UIWating stays up until a callback hides it. The item is granted later in
    /// ConsumeGoldCallBack(bool), not here.
    /// </summary>
    public void Purchase(ClanMarket idPack, int price, Action<bool> resultDone)
    {
        this.resultDone = resultDone;

        SingletonPopup<UIWating>.Instance.Show();
        // Stored before the request is sent because AddItem reads the pack from this field, not
        // from a parameter.
        idPackPurchase = idPack;
        DungRequestBehaviour.mConsumeClanGold.Request(price, ConsumeGoldCallBack, ConsumeGoldCallBack);
    }

    /// <summary>
    /// Grants the stored pack; it runs only after the clan gold was taken. The pack id is sent to
    /// analytics as its integer value before the switch.
    /// </summary>
    private void AddItem()
    {
        Singleton<AnalysticManager>.Instance.BuyItemInShopCLan((int)idPackPurchase);

        switch (idPackPurchase)
        {
            // Currency packs add a fixed amount, 500 gold or 1 crystal, tagged with the clan shop
            // source.
            case ClanMarket.Gold500:
                Singleton<GoldInapp>.Instance.UpdateGold(500, CollectGold.ShopClan);
                break;
            case ClanMarket.Crystal1:
                Singleton<GoldInapp>.Instance.UpdateCrystal(1, CollectCrystal.ShopClan);
                break;
            // Skin packs store 1 under a key built from GAMESTATE.SKIN and the number in the pack
            // name, e.g. Skin21 uses GAMESTATE.SKIN + 21.
            case ClanMarket.Skin11:
                DecodeData.Set(GAMESTATE.SKIN + 11, 1);
                break;
            case ClanMarket.Skin12:
                DecodeData.Set(GAMESTATE.SKIN + 12, 1);
                break;
            case ClanMarket.Skin21:
                DecodeData.Set(GAMESTATE.SKIN + 21, 1);
                break;
            case ClanMarket.Skin31:
                DecodeData.Set(GAMESTATE.SKIN + 31, 1);
                break;
            case ClanMarket.Skin41:
                DecodeData.Set(GAMESTATE.SKIN + 41, 1);
                break;
            case ClanMarket.Skin51:
                DecodeData.Set(GAMESTATE.SKIN + 51, 1);
                break;
            case ClanMarket.Skin61:
                DecodeData.Set(GAMESTATE.SKIN + 61, 1);
                break;
            case ClanMarket.Skin71:
                DecodeData.Set(GAMESTATE.SKIN + 71, 1);
                break;
            case ClanMarket.Skin81:
                DecodeData.Set(GAMESTATE.SKIN + 81, 1);
                break;
            case ClanMarket.Skin91:
                DecodeData.Set(GAMESTATE.SKIN + 91, 1);
                break;
            case ClanMarket.Skin101:
                DecodeData.Set(GAMESTATE.SKIN + 101, 1);
                break;


            // The second skin group follows the same pattern with numbers 13, 22, 32 and so on up
            // to 82.
            case ClanMarket.Skin13:
                DecodeData.Set(GAMESTATE.SKIN + 13, 1);
                break;
            case ClanMarket.Skin22:
                DecodeData.Set(GAMESTATE.SKIN + 22, 1);
                break;
            case ClanMarket.Skin32:
                DecodeData.Set(GAMESTATE.SKIN + 32, 1);
                break;
            case ClanMarket.Skin42:
                DecodeData.Set(GAMESTATE.SKIN + 42, 1);
                break;
            case ClanMarket.Skin52:
                DecodeData.Set(GAMESTATE.SKIN + 52, 1);
                break;
            case ClanMarket.Skin62:
                DecodeData.Set(GAMESTATE.SKIN + 62, 1);
                break;
            case ClanMarket.Skin72:
                DecodeData.Set(GAMESTATE.SKIN + 72, 1);
                break;
            case ClanMarket.Skin82:
                DecodeData.Set(GAMESTATE.SKIN + 82, 1);
                break;

            // Card packs set a level on one card key, where B, S, G and P map to 1, 2, 3 and 4.
            // SuperTime has no B tier. The level only rises: with CARD_SUPER_TIME at 3, SuperTimeS
            // leaves it at 3 while SuperTimeP sets 4. The clan gold was already spent either way.
            case ClanMarket.SuperTimeS:
                if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0) < 2)
                {
                    DecodeData.Set(GAMESTATE.CARD_SUPER_TIME, 2);
                }
                break;
            case ClanMarket.SuperTimeG:
                if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0) < 3)
                {
                    DecodeData.Set(GAMESTATE.CARD_SUPER_TIME, 3);
                }
                break;
            case ClanMarket.SuperTimeP:
                if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0) < 4)
                {
                    DecodeData.Set(GAMESTATE.CARD_SUPER_TIME, 4);
                }
                break;
            // A key never written reads as 0 through the default given to Get, so DamageB on a
            // fresh profile sets CARD_DAMAGE to 1.
            case ClanMarket.DamageB:
                if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_DAMAGE, 1);
                }
                break;
            case ClanMarket.DamageS:
                if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) < 2)
                {
                    DecodeData.Set(GAMESTATE.CARD_DAMAGE, 2);
                }
                break;
            case ClanMarket.DamageG:
                if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) < 3)
                {
                    DecodeData.Set(GAMESTATE.CARD_DAMAGE, 3);
                }
                break;
            case ClanMarket.DamageP:
                if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) < 4)
                {
                    DecodeData.Set(GAMESTATE.CARD_DAMAGE, 4);
                }
                break;
            case ClanMarket.PowerUpB:
                if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_POWER, 1);
                }
                break;
            case ClanMarket.PowerUpS:
                if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) < 2)
                {
                    DecodeData.Set(GAMESTATE.CARD_POWER, 2);
                }
                break;
            case ClanMarket.PowerUpG:
                if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) < 3)
                {
                    DecodeData.Set(GAMESTATE.CARD_POWER, 3);
                }
                break;
            case ClanMarket.PowerUpP:
                if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) < 4)
                {
                    DecodeData.Set(GAMESTATE.CARD_POWER, 4);
                }
                break;
            // Every card key below follows the same rule: a tier writes its level only when the
            // stored one is lower.
            case ClanMarket.AilenBulletSpeedB:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_SLOW_BULLET, 1);
                }
                break;
            case ClanMarket.AilenBulletSpeedS:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) < 2)
                {
                    DecodeData.Set(GAMESTATE.CARD_SLOW_BULLET, 2);
                }
                break;
            case ClanMarket.AilenBulletSpeedG:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) < 3)
                {
                    DecodeData.Set(GAMESTATE.CARD_SLOW_BULLET, 3);
                }
                break;
            case ClanMarket.AilenBulletSpeedP:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) < 4)
                {
                    DecodeData.Set(GAMESTATE.CARD_SLOW_BULLET, 4);
                }
                break;
            case ClanMarket.AilenSlowDownB:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_SLOW_ENEMY, 1);
                }
                break;
            case ClanMarket.AilenSlowDownS:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) < 2)
                {
                    DecodeData.Set(GAMESTATE.CARD_SLOW_ENEMY, 2);
                }
                break;
            case ClanMarket.AilenSlowDownG:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) < 3)
                {
                    DecodeData.Set(GAMESTATE.CARD_SLOW_ENEMY, 3);
                }
                break;
            case ClanMarket.AilenSlowDownP:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) < 4)
                {
                    DecodeData.Set(GAMESTATE.CARD_SLOW_ENEMY, 4);
                }
                break;
            case ClanMarket.ShiledTimeB:
                if (DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_SHEILD_TIME, 1);
                }
                break;
            case ClanMarket.ShiledTimeS:
                if (DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0) < 2)
                {
                    DecodeData.Set(GAMESTATE.CARD_SHEILD_TIME, 2);
                }
                break;
            case ClanMarket.ShiledTimeG:
                if (DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0) < 3)
                {
                    DecodeData.Set(GAMESTATE.CARD_SHEILD_TIME, 3);
                }
                break;
            case ClanMarket.ShiledTimeP:
                if (DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0) < 4)
                {
                    DecodeData.Set(GAMESTATE.CARD_SHEILD_TIME, 4);
                }
                break;
            case ClanMarket.BombDamageB:
                if (DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_BOMB_DAME, 1);
                }
                break;
            case ClanMarket.BombDamageS:
                if (DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) < 2)
                {
                    DecodeData.Set(GAMESTATE.CARD_BOMB_DAME, 2);
                }
                break;
            case ClanMarket.BombDamageG:
                if (DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) < 3)
                {
                    DecodeData.Set(GAMESTATE.CARD_BOMB_DAME, 3);
                }
                break;
            case ClanMarket.BombDamageP:
                if (DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) < 4)
                {
                    DecodeData.Set(GAMESTATE.CARD_BOMB_DAME, 4);
                }
                break;
            case ClanMarket.LuckyShipB:
                if (DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_LUCKY_SHIP, 1);
                }
                break;
            case ClanMarket.LuckyShipS:
                if (DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0) < 2)
                {
                    DecodeData.Set(GAMESTATE.CARD_LUCKY_SHIP, 2);
                }
                break;
            case ClanMarket.LuckyShipG:
                if (DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0) < 3)
                {
                    DecodeData.Set(GAMESTATE.CARD_LUCKY_SHIP, 3);
                }
                break;
            case ClanMarket.LuckyShipP:
                if (DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0) < 4)
                {
                    DecodeData.Set(GAMESTATE.CARD_LUCKY_SHIP, 4);
                }
                break;
            case ClanMarket.DroneLifeTimeB:
                if (DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_DRONE_TIME, 1);
                }
                break;
            case ClanMarket.DroneLifeTimeS:
                if (DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0) < 2)
                {
                    DecodeData.Set(GAMESTATE.CARD_DRONE_TIME, 2);
                }
                break;
            case ClanMarket.DroneLifeTimeG:
                if (DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0) < 3)
                {
                    DecodeData.Set(GAMESTATE.CARD_DRONE_TIME, 3);
                }
                break;
            case ClanMarket.DroneLifeTimeP:
                if (DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0) < 4)
                {
                    DecodeData.Set(GAMESTATE.CARD_DRONE_TIME, 4);
                }
                break;
            case ClanMarket.QuestItemB:
                if (DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0) < 1)
                {
                    DecodeData.Set(GAMESTATE.CARD_QUEST_DROP, 1);
                }
                break;
            case ClanMarket.QuestItemS:
                if (DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0) < 2)
                {
                    DecodeData.Set(GAMESTATE.CARD_QUEST_DROP, 2);
                }
                break;
            case ClanMarket.QuestItemG:
                if (DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0) < 3)
                {
                    DecodeData.Set(GAMESTATE.CARD_QUEST_DROP, 3);
                }
                break;
            case ClanMarket.QuestItemP:
                if (DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0) < 4)
                {
                    DecodeData.Set(GAMESTATE.CARD_QUEST_DROP, 4);
                }
                break;

            // Each wing pack calls SetSuperWing with its wing number (2 to 5) and 1, then
            // SetSuperWingUsing with that same number.
            case ClanMarket.WingHalloween:
                ItemManager.Instance.SetSuperWing(2, 1);
                ItemManager.Instance.SetSuperWingUsing(2);
                break;
            case ClanMarket.WingAngle:
                ItemManager.Instance.SetSuperWing(3, 1);
                ItemManager.Instance.SetSuperWingUsing(3);
                break;
            case ClanMarket.WingHawk:
                ItemManager.Instance.SetSuperWing(4, 1);
                ItemManager.Instance.SetSuperWingUsing(4);
                break;
            case ClanMarket.WingCanival:
                ItemManager.Instance.SetSuperWing(5, 1);
                ItemManager.Instance.SetSuperWingUsing(5);
                break;

            // Any other ClanMarket value grants nothing here.
            default:
                break;

        }
    }

    /// <summary>
    /// Success path of the consume request. It hides the waiting popup with the localized success
    /// text, grants the item, refreshes clan gold in ClanHomeManager and reports true. With false,
    /// nothing in this overload hides the popup or calls resultDone.
    /// </summary>
    private void ConsumeGoldCallBack(bool result)
    {
        if (result == true)
        {
            // Localized values are looked up at call time, so the text follows the current
            // language.
            SingletonPopup<UIWating>.Instance.Hide(Localization.LocalizationManager.Instance.GetLocalizedValue("txt_success"), null, Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));

            // AddItem runs before UpdateClanGold and resultDone, so the item is already stored
            // when the caller hears of success.
            AddItem();

            ClanHomeManager.Instance.UpdateClanGold();
            resultDone.Invoke(true);
        }
    }

    /// <summary>
    /// Failure path: hides the waiting popup with the message from the request and the same
    /// clan_txt120 text. resultDone is not called.
    /// </summary>
    private void ConsumeGoldCallBack(string result)
    {
        SingletonPopup<UIWating>.Instance.Hide(result, null, Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt120"));
    }
}
