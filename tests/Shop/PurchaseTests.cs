/*
 * Drives the shop through the running game and checks what a purchase leaves behind. One test
 * reaches the VIP sale pack through player prefs, lets the test store pay, and checks the credited
 * power items, the reward row, the VIP point dialog and the receipt validation request the server
 * saw. The other reaches the gold shop through clan creation and buys its first pack while the
 * store refuses. It then checks the failure message, that gold stays at zero and that no
 * validation request was served.
 */
using System;
using System.Linq;
using ABIPlugins;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests.Shop
{
    public class PurchaseTests : ServerTest
    {
        /// <summary>
        /// Uses activeSelf, so a popup counts as shown even when a parent is inactive.
        /// </summary>
        static bool Shown<T>() where T : SingletonPopup<T> { return SingletonPopup<T>.Instance.gameObject.activeSelf; }

        [Fact]
        public void ThePaidSalePackCreditsItsItemsShowsThemAndTheVipPointsAndValidatesTheReceipt()
        {
            // Same three settings as the VIP sale pack test in HomeTests, where they make Home's
            // first-time button open DialogSaleItem.
            DecodeData.Set(GAMESTATE.VIP, 1);
            PlayerPrefs.SetInt("DayTotalPlay", 100);
            PlayerPrefs.SetInt("ItemSale", (int)SalePackType.PackSupply);
            ComeHome(10).btnFirsttime.onClick.Invoke();
            Frames(1);
            // Baselines are read before the buy, so the asserts check changes: power must rise by
            // exactly 10, matching the "x10" reward row.
            int power = ItemManager.numPower, vip = DecodeData.Get(GAMESTATE.VIP_POINT);
            // Only this call makes the store pay; the gold shop test below omits it and gets the
            // refusal.
            TestStore.PayNextPurchase();
            SingletonPopup<DialogSaleItem>.Instance.pack[(int)SalePackType.PackSupply].GetComponent<InappSaleController>().btnBuy.onClick.Invoke();
            // Credit, reward row and VIP dialog are asserted straight after the click, with no
            // frames in between.
            Assert.Equal(power + 10, ItemManager.numPower);
            Assert.Equal("x10", UIRewardAll.instance.itemReward[0].txtValue.text);
            Assert.True(Shown<DialogGetVipPoint>());
            Assert.True(DecodeData.Get(GAMESTATE.VIP_POINT) > vip);
            // The validation request is awaited rather than asserted at once.
            Assert.True(EngineLoop.RunUntil(() => Array.Exists(server.Served, s => s.EndsWith("ValidateIAPGoogleRequest"))));
        }

        // ClanHome's new clan costs more gold than a new player has; the game offers its gold shop.
        [Fact]
        public void TheGoldShopOfferedForAClanTooDearSellsItsPacksThroughTheStoreWhichRefuses()
        {
            PlayerPrefs.SetString("currentID", "player-1");
            ComeHome(30).ClickClan();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ClanHome"));
            Frames(2);
            // Inactive children are searched too, and Single fails unless exactly one create popup
            // exists; it is then activated and shown by hand.
            var create = UnityEngine.Object.FindObjectOfType<ClanHomeManager>().GetComponentsInChildren<PopupCreatClan>(true).Single();
            create.gameObject.SetActive(true);
            create.Show();
            Frames(2);
            create.clanName.text = "Stars";
            create.btnCreat.onClick.Invoke();
            DialogConfirm.Instance.OnClickYes();
            DialogInapp shop = SingletonPopup<DialogInapp>.Instance;
            // The gold shop opens on its first tab, and the fourth tab stays closed.
            Assert.True(shop.listTab[0].activeSelf && !shop.listTab[3].activeSelf);
            Frames(1);
            InappSaleController pack = shop.listTab[0].GetComponentsInChildren<InappSaleController>()[0];
            Assert.Equal("item199", pack.sku);
            pack.btnBuy.onClick.Invoke();
            // No PayNextPurchase was called, so the buy ends in the refusal dialog.
            Assert.True(EngineLoop.RunUntil(() => Shown<DialogConfirm>()));
            Assert.Equal(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail), DialogConfirm.Instance.textContent.text);
            Assert.Equal(0, Gold);
            Assert.DoesNotContain(server.Served, s => s.EndsWith("ValidateIAPGoogleRequest"));
        }
    }
}
