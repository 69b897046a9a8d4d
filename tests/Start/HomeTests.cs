using System;
using ABIPlugins;
using Localization;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    public class HomeTests : ServerTest
    {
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
            ComeHome(5);
            TimeEvent clock = UnityEngine.Object.FindObjectOfType<TimeEvent>();
            Assert.NotNull(clock);
            clock.startTime = DateTime.UtcNow.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
            clock.endTime = DateTime.UtcNow.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
            Frames(2);
            EventController.instance.btnEvent.onClick.Invoke();
            PopupLoginFB login = SingletonPopup<PopupLoginFB>.Instance;
            Assert.Same(login, Shown);

            Frames(1);
            login.btnLogin.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => SingletonGame<FBManager>.Instance.isLogin));
            EventController.instance.btnEvent.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Event"));
            Assert.Equal("Xmas", GAMESTATE.nameEvent); // the server's event (its records)
        }

        [Fact]
        public void OpeningANormalChestUsesItAndPaysThreeItems()
        {
            Singleton<ItemManager>.Instance.AddNormalChest(1);
            ComeHome();
            UIChestController chests = UnityEngine.Object.FindObjectOfType<UIChestController>();
            chests.btnOpenNormal.onClick.Invoke();
            Assert.Equal(0, Singleton<ItemManager>.Instance.GetNormalChest());
            Assert.True(EngineLoop.RunUntil(() => chests.listItemNormal[2].txtNumber.text != ""));
            Assert.True(chests.dialogItemNormal.activeSelf);
        }

        [Fact]
        public void AStartPackBuyEndsInThePaymentFailedMessage()
        {
            HomeController home = ComeHome();
            home.btnFirsttime.onClick.Invoke();
            var pack = SingletonPopup<UIRecommendStartpack>.Instance;
            Assert.Same(pack, Shown);
            pack.btnBuy.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => Shown == SingletonPopup<DialogConfirm>.Instance));
            Assert.Equal(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail), SingletonPopup<DialogConfirm>.Instance.textContent.text);
        }

        [Fact]
        public void TheSubscriptionOfferStaysShown()
        {
            ComeHome(5);
            UnityEngine.Object.FindObjectOfType<Giftcontrol>().btnSubscription.onClick.Invoke();
            Frames(5);
            Assert.Same(SingletonPopup<UiSubscription>.Instance, Shown);
            Assert.Equal(SubscriptionState.GoldenSubscription, SubscriptionManager.showSubscription);
        }

        [Fact]
        public void HomeReadsTheRemoteConfigDefaultsAndSchedulesNotifications()
        {
            GAMESTATE.isPushNotification = true; // the switch a new run starts with; an earlier test's Home has used it
            LocalNotification.ClearNotifications();
            ComeHome();
            Assert.Equal(new[] { 100, 2, 600, 4, 1 }, new[] { ItemManager.rateRecommendPopup, ItemManager.day_starterpack,
                ItemManager.cooldown_Popup_Inapp, ItemManager.typeStarterPack1, ItemManager.check_vip_for_starterpack });
            Assert.Equal(9, LocalNotification.scheduled.Count);
            Assert.False(GAMESTATE.isPushNotification);
        }

        [Fact]
        public void LeavingHomeWithTheSpinPopupOpenTakesNoHomeControllerAlong()
        {
            HomeController home = ComeHome();
            home.btnSpin.onClick.Invoke();
            home.btnDailyTask.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "DailyTask"));
            Frames(2);
            Assert.Null(UnityEngine.Object.FindObjectOfType<HomeController>());
        }

        [Fact]
        public void ClanOpensClanHomeFromLevelTwentyAndAsksToPlayOnBelow()
        {
            HomeController home = ComeHome(19);
            home.btnClan.onClick.Invoke();
            Assert.Same(SingletonPopup<DialogConfirm>.Instance, Shown);
            Assert.Equal("Home", ActiveScene);

            DecodeData.Set(GAMESTATE.LEVEL, 20);
            PlayerPrefs.SetString("currentID", "player-1");
            home.btnClan.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ClanHome"));
            Frames(1);
            Assert.Equal(ScreenLocate.Clan, ChatPanelManager.Instance.screenLocate);
        }
    }
}
