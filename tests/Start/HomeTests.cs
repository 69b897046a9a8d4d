/*
 * Checks Home's buttons and what arriving at Home does. Shown gives the popup on top of
 * PopupManager's stack, or null when the stack is empty, and most tests compare against it.
 * PaymentFailed is shared by the three purchase tests: it waits for DialogConfirm on top and
 * checks the payment failure text. The other tests cover the gift and event scenes, the
 * leaderboard's country, batch saves, the account dialog, chests, remote config defaults with
 * notifications, leaving Home with a popup open and the clan level gate.
 */
using System;
using ABIPlugins;
using Localization;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    public class HomeTests : ServerTest
    {
        /// <summary>
        /// Peek on an empty Stack throws InvalidOperationException, hence the count check.
        /// </summary>
        static BasePopup Shown { get { return PopupManager.Instance.popupStacks.Count == 0 ? null : PopupManager.Instance.popupStacks.Peek(); } }

        [Fact]
        public void GiftOpensTheGiftScene()
        {
            ComeHome();
            UnityEngine.Object.FindObjectOfType<Giftcontrol>().btnGift.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Gift"));
        }

        [Fact]
        public void EventDuringTheEventAsksASignedOutPlayerToSignInThenOpensWithItsNameAndAward()
        {
            ComeHome(5); // the event schedule the first scene holds (to 2031)
            EventController.instance.btnEvent.onClick.Invoke();
            PopupLoginFB login = SingletonPopup<PopupLoginFB>.Instance;
            // A signed-out player's tap on the event button shows the Facebook login popup first.
            Assert.Same(login, Shown);

            Frames(1);
            login.btnLogin.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => SingletonGame<FBManager>.Instance.isLogin));
            // The same button, tapped again after login, opens the Event scene.
            EventController.instance.btnEvent.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Event"));
            Assert.Equal("Xmas", GAMESTATE.nameEvent); // the server's event (its records)
        }

        [Fact]
        public void TheLeaderboardShowsThePlayersCountryByName()
        {
            PlayerPrefs.SetString("countryCode", "vn"); // found earlier from the player's address
            ComeHome(10).btnLeader.onClick.Invoke();
            ManagerLeaderBoard board = null;
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "NewLeaderBoard" && (board = UnityEngine.Object.FindObjectOfType<ManagerLeaderBoard>()) != null));
            Frames(2);
            // The stored code "vn" is shown as the full country name.
            Assert.Equal("Vietnam", board.Country.text);
        }

        [Fact]
        public void ComingBackHomeWithinTheSyncDurationSendsNoSecondBatchSave()
        {
            ComeHome(10);
            // Counts served batch saves by suffix.
            Func<int> saves = () => Array.FindAll(server.Served, s => s.EndsWith("SaveGameVersionedBatchRequest")).Length;
            // Arriving at Home sends exactly one batch save.
            Assert.True(EngineLoop.RunUntil(() => saves() == 1));
            Singleton<WaitScene>.Instance.LoadScene("Vip");
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Vip"));
            Singleton<WaitScene>.Instance.LoadScene("Home");
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home"));
            // After going to Vip and back and 120 further frames, the count must still be one.
            Frames(120);
            Assert.Equal(1, saves());
        }

        // The dialog hides the Game Center row only; its Google log-in signs the player in.
        [Fact]
        public void TheProfilesAccountDialogOffersEachSignInAndGoogleSignsIn()
        {
            ComeHome();
            DialogAccount account = null;
            // Opening the dialog and the 12 frames after it must produce no failures.
            Assert.Empty(Failures(() =>
            {
                SingletonPopup<UIFriendLeaderboard>.Instance.ClickAccount();
                account = SingletonPopup<DialogAccount>.Instance;
                Frames(12);
            }));
            Assert.Same(account, Shown);
            // activeInHierarchy is used, so a button active itself under a hidden parent counts as
            // hidden.
            Assert.True(account.gameObject.activeSelf && account.GoogleBtn.gameObject.activeInHierarchy);
            Assert.False(account.GameCenterBtn.gameObject.activeInHierarchy);

            account.GoogleBtn.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => Dialog == LocalizationManager.Instance.GetLocalizedValue("txt_login_success")));
            SingletonPopup<DialogConfirm>.Instance.OnClickOk();
            Assert.Equal(AccountType.Google, Singleton<SyncGameManager>.Instance.GetLoggedInAccount());
        }

        [Fact]
        public void OpeningANormalChestUsesItAndPaysThreeItems()
        {
            Singleton<ItemManager>.Instance.AddNormalChest(1);
            ComeHome();
            UIChestController chests = UnityEngine.Object.FindObjectOfType<UIChestController>();
            chests.btnOpenNormal.onClick.Invoke();
            // The chest is used up during the click.
            Assert.Equal(0, Singleton<ItemManager>.Instance.GetNormalChest());
            // The third item's number is filled once the three items are paid.
            Assert.True(EngineLoop.RunUntil(() => chests.listItemNormal[2].txtNumber.text != ""));
            Assert.True(chests.dialogItemNormal.activeSelf);
        }

        [Fact]
        public void AStartPackBuyEndsInThePaymentFailedMessage()
        {
            HomeController home = ComeHome();
            // Without the VIP settings used below, the first-time button offers the start pack
            // instead of the sale pack.
            home.btnFirsttime.onClick.Invoke();
            var pack = SingletonPopup<UIRecommendStartpack>.Instance;
            Assert.Same(pack, Shown);
            pack.btnBuy.onClick.Invoke();
            PaymentFailed();
        }

        static void PaymentFailed()
        {
            Assert.True(EngineLoop.RunUntil(() => Shown == SingletonPopup<DialogConfirm>.Instance));
            Assert.Equal(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail), SingletonPopup<DialogConfirm>.Instance.textContent.text);
        }

        [Fact]
        public void TheSubscriptionOfferStaysShownAndItsBuyEndsInThePaymentFailedMessage()
        {
            ComeHome(5);
            UnityEngine.Object.FindObjectOfType<Giftcontrol>().btnSubscription.onClick.Invoke();
            Frames(5);
            UiSubscription offer = SingletonPopup<UiSubscription>.Instance;
            Assert.Same(offer, Shown);
            // The offer shown is the golden subscription.
            Assert.Equal(SubscriptionState.GoldenSubscription, SubscriptionManager.showSubscription);
            offer.ClickBuy();
            PaymentFailed();
        }

        [Fact]
        public void TheSalePackOfAVipPastTheStarterPackDaysEndsInThePaymentFailedMessage()
        {
            // VIP 1 and 100 played days take the first-time button to the sale dialog, and
            // ItemSale picks the supply pack.
            DecodeData.Set(GAMESTATE.VIP, 1);
            PlayerPrefs.SetInt("DayTotalPlay", 100);
            PlayerPrefs.SetInt("ItemSale", (int)SalePackType.PackSupply);
            ComeHome(10).btnFirsttime.onClick.Invoke();
            DialogSaleItem sale = SingletonPopup<DialogSaleItem>.Instance;
            Assert.Same(sale, Shown);
            Frames(1);
            InappSaleController pack = sale.pack[(int)SalePackType.PackSupply].GetComponent<InappSaleController>();
            Assert.True(pack.gameObject.activeSelf);
            pack.btnBuy.onClick.Invoke();
            PaymentFailed();
        }

        [Fact]
        public void HomeReadsTheRemoteConfigDefaultsAndSchedulesNotifications()
        {
            GAMESTATE.isPushNotification = true; // the switch a new run starts with; an earlier test's Home has used it
            // Cleared, so the count below covers only what this Home schedules.
            LocalNotification.ClearNotifications();
            ComeHome();
            // Expected values: rate 100, starter pack day 2, cooldown 600, starter pack type 4 and
            // VIP check 1.
            Assert.Equal(new[] { 100, 2, 600, 4, 1 }, new[] { ItemManager.rateRecommendPopup, ItemManager.day_starterpack,
                ItemManager.cooldown_Popup_Inapp, ItemManager.typeStarterPack1, ItemManager.check_vip_for_starterpack });
            Assert.Equal(9, LocalNotification.scheduled.Count);
            // The switch is off after Home has used it.
            Assert.False(GAMESTATE.isPushNotification);
        }

        [Fact]
        public void LeavingHomeWithTheSpinPopupOpenTakesNoHomeControllerAlong()
        {
            HomeController home = ComeHome();
            home.btnSpin.onClick.Invoke();
            // The Spin popup is left open while Daily Task is tapped.
            home.btnDailyTask.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "DailyTask"));
            Frames(2);
            // Once DailyTask has loaded, no HomeController may remain.
            Assert.Null(UnityEngine.Object.FindObjectOfType<HomeController>());
        }

        [Fact]
        public void ClanOpensClanHomeFromLevelTwentyAndAsksToPlayOnBelow()
        {
            HomeController home = ComeHome(19);
            home.btnClan.onClick.Invoke();
            // Below the gate, a confirm dialog shows and the scene stays Home.
            Assert.Same(SingletonPopup<DialogConfirm>.Instance, Shown);
            Assert.Equal("Home", ActiveScene);

            // The level is raised to 20 directly, and a saved id is given before ClanHome is
            // entered.
            DecodeData.Set(GAMESTATE.LEVEL, 20);
            PlayerPrefs.SetString("currentID", "player-1");
            home.btnClan.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ClanHome"));
            Frames(1);
            // In ClanHome the chat panel is placed on the clan screen.
            Assert.Equal(ScreenLocate.Clan, ChatPanelManager.Instance.screenLocate);
        }
    }
}
