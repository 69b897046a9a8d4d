/*
 * Runs one clan-market entry: it shows the price, asks the player to confirm a buy, and sends the
 * purchase through PopupShop. Each time the object is enabled it writes the price, hooks the buy
 * button and runs Check, which switches the inActice overlay on when the player already holds the
 * pack's item. An item counts as held when it is a skin with a nonzero stored value, a card whose
 * stored value reaches the pack's tier, or a super wing whose flag is 1. A confirmed buy goes from
 * ConfirmBuy to the dialog, then to ExchangeItem and PopupShop.Purchase, and ends in
 * CallBackSuccess, which sets the same overlay. Gold500 and Crystal1 are never marked, so they can
 * be bought again and again.
 */
using System;
using BraroTo.Message.Impl;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class ExchangeIteClan : MonoBehaviour
{
    /// <summary>
    /// Overlay that marks the entry as already owned. Check and CallBackSuccess only ever switch it
    /// on; neither of them hides it again.
    /// </summary>
    public GameObject inActice;
    public Text       txtPrice;
    public Button     btnBuy;
    /// <summary>
    /// Shown with thousands separators through the "N0" format (12500 becomes "12,500" under an
    /// English culture) and passed unchanged to PopupShop.Purchase.
    /// </summary>
    public int        price;
    /// <summary>
    /// Picks both the ownership rule that Check applies and the pack that PopupShop.Purchase
    /// receives.
    /// </summary>
    public ClanMarket typePack;

    private static System.Action afn;

    /// <summary>
    /// Runs each time the object becomes active, so the price text and the owned marker are
    /// refreshed whenever the entry is shown again.
    /// </summary>
    private void OnEnable()
    {
        txtPrice.text = price.ToString("N0");
        btnBuy.onClick.AddListener(ConfirmBuy);

        // Check runs after the button is hooked up and can only add the marker, so an entry that
        // was marked earlier stays marked.
        Check();
    }

    /// <summary>
    /// Public, so it can be run again after the stored values change and not only from OnEnable. It
    /// reads stored values through DecodeData for skins and cards, and through ItemManager for
    /// wings.
    /// </summary>
    public void Check()
    {
        switch (typePack)
        {
            // Currency packs have no ownership rule, so the switch leaves them buyable.
            case ClanMarket.Gold500:
            case ClanMarket.Crystal1:
                break;
            // Skin packs read the key built from GAMESTATE.SKIN plus the skin number, and any
            // nonzero stored value counts as owned. For example, Skin21 reads SKIN + 21: a stored
            // 1 turns the marker on, while 0 leaves it off.
            case ClanMarket.Skin11:
                if (DecodeData.Get(GAMESTATE.SKIN + 11, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin12:
                if (DecodeData.Get(GAMESTATE.SKIN + 12, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin21:
                if (DecodeData.Get(GAMESTATE.SKIN + 21, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin31:
                if (DecodeData.Get(GAMESTATE.SKIN + 31, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin41:
                if (DecodeData.Get(GAMESTATE.SKIN + 41, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin51:
                if (DecodeData.Get(GAMESTATE.SKIN + 51, 0) != 0)
                {
                    inActice.SetActive(true);
                }


                break;
            case ClanMarket.Skin61:
                if (DecodeData.Get(GAMESTATE.SKIN + 61, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin71:
                if (DecodeData.Get(GAMESTATE.SKIN + 71, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin81:
                if (DecodeData.Get(GAMESTATE.SKIN + 81, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin91:
                if (DecodeData.Get(GAMESTATE.SKIN + 91, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin101:
                if (DecodeData.Get(GAMESTATE.SKIN + 101, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;


            // Skin13 through Skin82 follow the same nonzero rule, each with its own number added
            // to GAMESTATE.SKIN.
            case ClanMarket.Skin13:
                if (DecodeData.Get(GAMESTATE.SKIN + 13, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin22:
                if (DecodeData.Get(GAMESTATE.SKIN + 22, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin32:
                if (DecodeData.Get(GAMESTATE.SKIN + 32, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin42:
                if (DecodeData.Get(GAMESTATE.SKIN + 42, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin52:
                if (DecodeData.Get(GAMESTATE.SKIN + 52, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin62:
                if (DecodeData.Get(GAMESTATE.SKIN + 62, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin72:
                if (DecodeData.Get(GAMESTATE.SKIN + 72, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.Skin82:
                if (DecodeData.Get(GAMESTATE.SKIN + 82, 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            // Super-time packs start at tier S, not B. S, G and P need a stored CARD_SUPER_TIME
            // value of at least 2, 3 and 4.
            case ClanMarket.SuperTimeS:
                if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0) >= 2)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.SuperTimeG:
                if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0) >= 3)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.SuperTimeP:
                if (DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0) >= 4)
                {
                    inActice.SetActive(true);
                }

                break;
            // Card tiers B, S, G and P need a stored value of at least 1, 2, 3 and 4. For example,
            // with CARD_DAMAGE at 2, DamageB and DamageS show as owned, while DamageG and DamageP
            // stay buyable.
            case ClanMarket.DamageB:
                if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) >= 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.DamageS:
                if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) >= 2)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.DamageG:
                if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) >= 3)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.DamageP:
                if (DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0) >= 4)
                {
                    inActice.SetActive(true);
                }

                break;
            // PowerUp tiers use the same thresholds of 1 to 4, checked against CARD_POWER.
            case ClanMarket.PowerUpB:
                if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) >= 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.PowerUpS:
                if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) >= 2)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.PowerUpG:
                if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) >= 3)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.PowerUpP:
                if (DecodeData.Get(GAMESTATE.CARD_POWER, 0) >= 4)
                {
                    inActice.SetActive(true);
                }

                break;
            // Bullet-speed tiers compare CARD_SLOW_BULLET against the thresholds of 1 to 4.
            case ClanMarket.AilenBulletSpeedB:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) >= 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.AilenBulletSpeedS:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) >= 2)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.AilenBulletSpeedG:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) >= 3)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.AilenBulletSpeedP:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0) >= 4)
                {
                    inActice.SetActive(true);
                }

                break;
            // Slow-down tiers compare CARD_SLOW_ENEMY against the same thresholds.
            case ClanMarket.AilenSlowDownB:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) >= 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.AilenSlowDownS:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) >= 2)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.AilenSlowDownG:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) >= 3)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.AilenSlowDownP:
                if (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0) >= 4)
                {
                    inActice.SetActive(true);
                }

                break;
            // Shield-time tiers compare CARD_SHEILD_TIME against the same thresholds.
            case ClanMarket.ShiledTimeB:
                if (DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0) >= 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.ShiledTimeS:
                if (DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0) >= 2)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.ShiledTimeG:
                if (DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0) >= 3)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.ShiledTimeP:
                if (DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0) >= 4)
                {
                    inActice.SetActive(true);
                }

                break;
            // Bomb-damage tiers compare CARD_BOMB_DAME against the same thresholds.
            case ClanMarket.BombDamageB:
                if (DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) >= 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.BombDamageS:
                if (DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) >= 2)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.BombDamageG:
                if (DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) >= 3)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.BombDamageP:
                if (DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0) >= 4)
                {
                    inActice.SetActive(true);
                }

                break;

            // Lucky-ship tiers compare CARD_LUCKY_SHIP against the same thresholds.
            case ClanMarket.LuckyShipB:
                if (DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0) >= 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.LuckyShipS:
                if (DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0) >= 2)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.LuckyShipG:
                if (DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0) >= 3)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.LuckyShipP:
                if (DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0) >= 4)
                {
                    inActice.SetActive(true);
                }

                break;

            // Drone-lifetime tiers compare CARD_DRONE_TIME against the same thresholds.
            case ClanMarket.DroneLifeTimeB:
                if (DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0) >= 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.DroneLifeTimeS:
                if (DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0) >= 2)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.DroneLifeTimeG:
                if (DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0) >= 3)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.DroneLifeTimeP:
                if (DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0) >= 4)
                {
                    inActice.SetActive(true);
                }

                break;

            // Quest-item tiers compare CARD_QUEST_DROP against the same thresholds.
            case ClanMarket.QuestItemB:
                if (DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0) >= 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.QuestItemS:
                if (DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0) >= 2)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.QuestItemG:
                if (DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0) >= 3)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.QuestItemP:
                if (DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0) >= 4)
                {
                    inActice.SetActive(true);
                }

                break;
            // Wing packs call ItemManager.GetSuperWing with indexes 2 to 5 (Halloween 2, Angle 3,
            // Hawk 4, Canival 5). Only a return of exactly 1 counts as owned.
            case ClanMarket.WingHalloween:
                if (Singleton<ItemManager>.Instance.GetSuperWing(2) == 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.WingAngle:
                if (Singleton<ItemManager>.Instance.GetSuperWing(3) == 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.WingHawk:
                if (Singleton<ItemManager>.Instance.GetSuperWing(4) == 1)
                {
                    inActice.SetActive(true);
                }

                break;
            case ClanMarket.WingCanival:
                if (Singleton<ItemManager>.Instance.GetSuperWing(5) == 1)
                {
                    inActice.SetActive(true);
                }
                break;
            
            // Any other pack value leaves the marker as it is.
            default:
                break;
        }
    }

    /// <summary>
    /// Nothing is bought until the player confirms. The dialog's confirm action is ExchangeItem and
    /// its cancel action is an empty lambda, so cancelling only closes the dialog. The last
    /// argument is the localized "clan_txt01" text.
    /// </summary>
    public void ConfirmBuy()
    {
        SingletonPopup<DialogConfirm>.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_do_you_buy_item), ExchangeItem, ()=>{},  Localization.LocalizationManager.Instance.GetLocalizedValue("clan_txt01"));
    }

    /// <summary>
    /// Plays the click sound, then hands the pack type, the price and CallBackSuccess to
    /// PopupShop.Purchase. PopupShop decides whether the purchase succeeds and reports the result
    /// back through the callback.
    /// </summary>
    void ExchangeItem()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        PopupShop.Instance.Purchase(typePack, price, CallBackSuccess);
    }

    /// <summary>
    /// A failed purchase changes nothing. A successful one marks the entry as owned at once,
    /// without running Check again. Gold500 and Crystal1 are the exceptions: they stay buyable.
    /// </summary>
    void CallBackSuccess(bool success)
    {
        if (success && (ClanMarket.Gold500 != typePack && typePack != ClanMarket.Crystal1))
        {
            inActice.SetActive(true);
        }
    }
}
