using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Shop
{
    public class PurchaseTests : ServerTest
    {
        // The best-sale shop screen with its reward panel, and the store product list that the scene sets.
        static InappBestSale OpenBestSale(int pack, string sku)
        {
            InappBestSale screen = null;
            Host.Scenes.Register();
            SceneTable.Register("Shop", () =>
            {
                Inactive<InAppManager>().skuListAndroid.AddRange(new[] { "item199", sku });
                Inactive<UIRewardAll>();
                Inactive<SoundManager>(); // kept from the first scene in the game
                screen = Inactive<InappBestSale>();
                screen.sku = screen.skuSale = sku;
                screen.type = pack;
            });
            Assert.NotNull(Localization.LocalizationManager.Instance);
            Frames(1);
            SceneManager.LoadScene("Shop");
            EngineLoop.RunUntil(() => screen != null && UIRewardAll.instance != null);
            Frames(2);
            return screen;
        }

        static bool Shown<T>() where T : ABIPlugins.SingletonPopup<T> { return ABIPlugins.SingletonPopup<T>.Instance.gameObject.activeSelf; }

        [Fact]
        public void UnpaidPurchaseCreditsNothingAndTellsThePlayerThePaymentFailed()
        {
            InappBestSale screen = OpenBestSale(5, "bestsale5");
            screen.btnBuy.onClick.Invoke();
            Assert.False(Singleton<GoldInapp>.Instance.CheckGold(1));
            Assert.True(Shown<DialogConfirm>());
            Assert.Equal(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail),
                DialogConfirm.Instance.textContent.text);
            Assert.False(Shown<DialogGetVipPoint>());
            Assert.DoesNotContain(server.Served, s => s.EndsWith("ValidateIAPGoogleRequest"));
        }

        [Fact]
        public void PaidGoldPackCreditsGoldShowsTheRewardAndVipPointsAndValidatesTheReceipt()
        {
            InappBestSale screen = OpenBestSale(5, "bestsale5");
            TestStore.PayNextPurchase();
            screen.btnBuy.onClick.Invoke();
            Assert.True(Singleton<GoldInapp>.Instance.CheckGold(200000));
            Assert.False(Singleton<GoldInapp>.Instance.CheckGold(200001));
            Assert.Equal(200000.ToString("n0"), UIRewardAll.instance.itemReward[0].txtValue.text);
            Assert.True(Shown<DialogGetVipPoint>());
            Assert.Equal("+20", DialogGetVipPoint.Instance.txtVipPoint.text);
            Assert.Equal(20, DecodeData.Get(GAMESTATE.VIP_POINT));
            Assert.True(EngineLoop.RunUntil(() => Array.Exists(server.Served, s => s.EndsWith("ValidateIAPGoogleRequest"))));
        }
    }
}
