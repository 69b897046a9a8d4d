/*
 * Checks paid upgrades and ship unlocks in the Upgrade scene. OpenUpgrade clears the try-now
 * statics, arrives at Home at level 10, adds the given gold and opens the scene. Each test then
 * taps upgrade panels and reads gold, the saved upgrade level or unlock flag, and the dialog text.
 */
using System.Linq;
using Localization;
using UnityEngine;
using Xunit;

namespace Game.Tests.Progress
{
    public class UpgradeTests : ServerTest
    {
        // Home's upgrade button at level 10 with the given gold: the Upgrade scene as its row builds it.
        static IconPickUpgrade OpenUpgrade(int gold)
        {
            ItemManager.shipTryNow = ItemManager.skinTryNow = 0; // as a new run of the program has them, whatever an earlier test tried
            HomeController home = ComeHome(10);
            Singleton<GoldInapp>.Instance.UpdateGold(gold, CollectGold.Campaign);
            home.btnUpgrade.onClick.Invoke();
            IconPickUpgrade upgrade = null;
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Upgrade" && (upgrade = Object.FindObjectOfType<IconPickUpgrade>()) != null));
            Frames(5);
            return upgrade;
        }

        static string Words(LocalizationKey key, object value = null) { return LocalizationManager.Instance.GetLocalizedValue(key, value); }

        // A tap on the panel, then the upgrade effect's two seconds.
        static void Upgrade(UpgradeWP panel)
        {
            // The frames let the effect run out before the caller reads state or taps again.
            panel.ClickUpgrade();
            Frames(150);
        }

        [Fact]
        public void UpgradeTakesItsPriceAndRaisesPowerAndTheThirdWithoutGoldIsRefused()
        {
            UpgradeWP power = OpenUpgrade(4500).upgradePower[0];
            Assert.Equal("1,000", power.txtCoin.text);
            Upgrade(power);
            // Two upgrades from 4,500 cost 1,000 and then 3,000, leaving 500.
            Upgrade(power);
            Assert.Equal(500, Gold);
            Assert.Equal(2, DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 1, 0));
            Assert.Equal("8,000", power.txtCoin.text);

            // The third step costs 8,000, so it is refused with nothing taken; Yes on the refusal
            // opens the in-app dialog on tab 0.
            Upgrade(power);
            Assert.Equal(500, Gold);
            Assert.Equal(2, DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 1, 0));
            Assert.Equal(Words(LocalizationKey.msg_not_enough_gold), Dialog);
            DialogConfirm.Instance.OnClickYes();
            Assert.True(DialogInapp.Instance.gameObject.activeSelf);
            Assert.Equal(0, DialogInapp.Instance.currentTab);
        }

        [Fact]
        public void Ship4UnlocksForItsPriceAndShip5IsRefusedBelowItsLevel()
        {
            IconPickUpgrade upgrade = OpenUpgrade(25000);
            // Inactive children are included, so unlock panels are found whether or not they are
            // shown.
            UpgradeWP[] unlocks = upgrade.GetComponentsInChildren<UpgradeWP>(true).Where(p => p.unlock).ToArray();
            UpgradeWP ship4 = unlocks.Single(p => p.typeSpaceship == 4);
            ship4.ClickUpgrade();
            Assert.Equal(Words(LocalizationKey.txt_do_you_buy_item), Dialog);
            Assert.Equal(25000, Gold);
            // The price is taken only on Yes: 25,000 drops to 15,000.
            DialogConfirm.Instance.OnClickYes();
            Assert.Equal(15000, Gold);
            Assert.Equal(1, DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(4), 0));
            // The unlocked ship's row is hidden once it is bought.
            Assert.False(ship4.transform.parent.gameObject.activeSelf);

            // Ship 5 asks for 13 campaign levels, above the player's level 10, so nothing is
            // charged or unlocked.
            unlocks.Single(p => p.typeSpaceship == 5).ClickUpgrade();
            Assert.Equal(Words(LocalizationKey.msg_pass_x_lv_campaign_first, 13), Dialog);
            Assert.Equal(15000, Gold);
            Assert.Equal(0, DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(5), 0));
        }
    }
}
