using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Progress
{
    public class UpgradeTests : EngineTest
    {
        static readonly int[] Prices = { 1000, 2000, 4000, 6000, 8000, 10000, 12000, 14000, 16000, 18000 };

        // The upgrade screen with the power and limit panels of every ship and its skin panels closed.
        static IconPickUpgrade OpenUpgrade(out UpgradeWP unlockShip4)
        {
            IconPickUpgrade screen = null;
            UpgradeWP unlock = null;
            Host.Scenes.Register();
            SceneTable.Register("Upgrade", () =>
            {
                Inactive<UIUpgradeShip>();
                Inactive<UIRewardAll>();
                screen = Inactive<IconPickUpgrade>();
                var closed = new GameObject("skin");
                closed.SetActive(false);
                closed.transform.SetParent(screen.transform, false);
                screen.skin1 = screen.skin2 = screen.skin3 = screen.skin4 = screen.skin5 = closed;
                screen.skin6 = screen.skin7 = screen.skin8 = screen.skin9 = screen.skin10 = closed;
                for (int ship = 1; ship <= 10; ship++)
                {
                    screen.upgradePower.Add(Panel(screen, ship, false));
                    screen.upgradeLimit.Add(Panel(screen, ship, true));
                }
                unlock = Panel(screen, 4, false);
                unlock.unlock = true;
                unlock.coinUnlock = 50000;
            });
            Assert.NotNull(Localization.LocalizationManager.Instance);
            Frames(1);
            SceneManager.LoadScene("Upgrade");
            EngineLoop.RunUntil(() => screen != null && screen.gameObject.activeInHierarchy);
            Frames(2);
            unlockShip4 = unlock;
            return screen;
        }

        static UpgradeWP Panel(IconPickUpgrade screen, int ship, bool limit)
        {
            var group = new GameObject("group" + ship);
            group.transform.SetParent(screen.transform, false);
            var panel = new GameObject("UpgradeWP" + ship);
            panel.transform.SetParent(group.transform, false);
            panel.AddComponent<Button>();
            UpgradeWP wp = panel.AddComponent<UpgradeWP>();
            wp.typeSpaceship = ship;
            wp.isLimit = limit;
            wp.coin = Prices;
            wp.listImgIndex = new Image[limit ? 4 : 10];
            for (int i = 0; i < wp.listImgIndex.Length; i++) wp.listImgIndex[i] = new GameObject("index").AddComponent<Image>();
            wp.txtCoin = new GameObject("coin").AddComponent<Text>();
            return wp;
        }

        static bool Shown<T>() where T : ABIPlugins.SingletonPopup<T> { return ABIPlugins.SingletonPopup<T>.Instance.gameObject.activeSelf; }

        [Fact]
        public void UpgradingAShipsPowerSpendsThePriceAndSavesTheNextLevel()
        {
            DecodeData.Set(GAMESTATE.LEVEL, 10);
            Singleton<GoldInapp>.Instance.UpdateGold(2500, CollectGold.Campaign);
            IconPickUpgrade screen = OpenUpgrade(out _);
            screen.upgradePower[0].ClickUpgrade();
            Assert.Equal(1500, Gold);
            Assert.Equal(1, DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 1, 0));
            Assert.Equal(Prices[1].ToString("n0"), screen.upgradePower[0].txtCoin.text);
            Assert.False(Shown<DialogConfirm>());
        }

        [Fact]
        public void UpgradeWithoutEnoughGoldIsRefusedAndOffersTheGoldShop()
        {
            DecodeData.Set(GAMESTATE.LEVEL, 10);
            Singleton<GoldInapp>.Instance.UpdateGold(999, CollectGold.Campaign);
            IconPickUpgrade screen = OpenUpgrade(out _);
            screen.upgradePower[0].ClickUpgrade();
            Assert.Equal(999, Gold);
            Assert.Equal(0, DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 1, 0));
            Assert.True(Shown<DialogConfirm>());
            Assert.Equal(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold),
                DialogConfirm.Instance.textContent.text);

            DialogConfirm.Instance.OnClickYes();
            Assert.True(Shown<DialogInapp>());
            Assert.Equal(0, DialogInapp.Instance.currentTab);
        }

        [Fact]
        public void UnlockingAShipWithGoldAsksFirstThenSpendsTheCostAndSavesTheShip()
        {
            DecodeData.Set(GAMESTATE.LEVEL, 10);
            Singleton<GoldInapp>.Instance.UpdateGold(60000, CollectGold.Campaign);
            OpenUpgrade(out UpgradeWP buy);
            buy.ClickUpgrade();
            Assert.True(Shown<DialogConfirm>());
            Assert.Equal(60000, Gold);

            DialogConfirm.Instance.OnClickYes();
            Assert.Equal(10000, Gold);
            Assert.Equal(1, DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(4), 0));
            Assert.False(buy.unlock);
            Assert.False(buy.transform.parent.gameObject.activeSelf);
        }
    }
}
