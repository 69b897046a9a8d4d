using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Events
{
    public class EventTests : EngineTest
    {
        readonly GameServerStandIn server = new GameServerStandIn();

        public EventTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Start());
        }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
            server.Dispose();
            GAMESTATE.nameEvent = string.Empty;
            base.Dispose();
        }

        static T Inactive<T>() where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        static Text Label(string name) { return new GameObject(name).AddComponent<Text>(); }

        [Fact]
        public void CountDownClockTicksEachSecondThroughTheFrameLoopThenTimesOutOnce()
        {
            var ticks = new List<string>();
            int timeOuts = 0;
            CountDownClock clock = CountDownClock.CreateClockInstance(false);
            clock.StartCountdown(0, 0, 2, t => ticks.Add(t), () => timeOuts++);
            Assert.Equal(new[] { "00:00:02" }, ticks);

            Assert.True(EngineLoop.RunUntil(() => timeOuts > 0, 200));
            Frames(30);
            Assert.Equal(new[] { "00:00:02", "00:00:01", "00:00:00" }, ticks);
            Assert.Equal(1, timeOuts);

            clock.StartCountdown(1, 0, 0, t => ticks.Add(t), () => timeOuts++);
            Assert.Equal("01:00:00", ticks[3]);
            clock.StopCount();
            Frames(120);
            Assert.Equal(4, ticks.Count);
        }

        static string At(double hoursFromNow) { return AsynDateTime.Now.AddHours(hoursFromNow).ToString("yyyy-MM-dd HH:mm:ss"); }

        [Fact]
        public void EventButtonFollowsTheScheduleBeforeDuringRewardingAndAfterTheEvent()
        {
            Assert.NotNull(Localization.LocalizationManager.Instance);
            Frames(1);
            var schedule = Attach<TimeEvent>();
            schedule.startTime = At(1);
            schedule.endTime = At(50);
            schedule.rewardEndTime = At(60);
            var root = new GameObject("Home");
            root.SetActive(false);
            var home = root.AddComponent<EventController>();
            home.btnEvent = new GameObject("btnEvent").AddComponent<Button>();
            home.btnEvent.gameObject.AddComponent<Image>();
            home.btnRentOrLiveOps = new GameObject("btnRent").AddComponent<Button>();
            home.txtDay = Label("day");
            home.txtMinute = Label("minute");
            home.BeforeEvent = Resources.Load<Sprite>("before");
            home.Eventstart = Resources.Load<Sprite>("start");
            home.AfterEvent = Resources.Load<Sprite>("after");
            root.SetActive(true);
            Image image = home.btnEvent.GetComponent<Image>();

            Frames(2);
            Assert.Equal(1, TimeEvent.status);
            Assert.Same(home.BeforeEvent, image.sprite);
            Assert.Equal("00:59", home.txtMinute.text);

            schedule.startTime = At(-1);
            Frames(2);
            Assert.Equal(2, TimeEvent.status);
            Assert.Same(home.Eventstart, image.sprite);
            Assert.Equal("2Event day", home.txtDay.text);

            schedule.endTime = At(-0.5);
            Frames(2);
            Assert.Same(home.AfterEvent, image.sprite);
            Assert.True(home.btnEvent.gameObject.activeSelf);

            schedule.rewardEndTime = At(-0.1);
            Frames(2);
            Assert.Equal(0, TimeEvent.status);
            Assert.False(home.btnEvent.gameObject.activeSelf);
        }

        // The event screen with one exchange offer (1000 event coins for gold and a power item) and the reward panel.
        static ExchangeAward OpenExchange(int coins)
        {
            GAMESTATE.nameEvent = "Halloween";
            DecodeData.Set("coinHalloween", coins);
            ExchangeAward offer = null;
            Assert.NotNull(Localization.LocalizationManager.Instance);
            Frames(1);
            SceneTable.Register("Event", () =>
            {
                Inactive<SoundManager>();
                var manager = Inactive<Manager>();
                manager.framecoin = Label("coins");
                offer = Inactive<ExchangeAward>();
                offer.acoinexchange = 1000;
                offer.task = 1;
                offer.manager = manager;
                offer.AcoinExchange = Label("price");
                offer.deactive = new GameObject("deactive");
                offer.exchageDone = new GameObject("done");
                manager.exchange = new[] { offer };
                var reward = Inactive<UIRewardAll>();
                for (int i = 0; i < 2; i++)
                {
                    reward.imgItem.Add(new GameObject("img" + i).AddComponent<Image>());
                    var item = new GameObject("ItemRewardAll").AddComponent<ItemRewardAll>();
                    item.txtValue = Label("value" + i);
                    reward.itemReward.Add(item);
                }
                for (int i = 0; i < 3; i++) reward.sprItem.Add(Resources.Load<Sprite>("item" + i));
            });
            SceneManager.LoadScene("Event");
            EngineLoop.RunUntil(() => offer != null && UIRewardAll.instance != null);
            Frames(2);
            offer.manager.reload(coins);
            return offer;
        }

        [Fact]
        public void ExchangeIsRefusedWithoutEnoughEventCoins()
        {
            ExchangeAward offer = OpenExchange(999);
            Assert.True(offer.deactive.activeSelf);
            offer.ClickExchange();
            Assert.False(DialogConfirm.Instance.gameObject.activeSelf);
            Assert.Equal(999, DecodeData.Get("coinHalloween", 0));
            Assert.False(Singleton<GoldInapp>.Instance.CheckGold(1));
        }

        [Fact]
        public void ConfirmedExchangeSpendsTheCoinsGrantsTheRewardAndClosesTheOffer()
        {
            ExchangeAward offer = OpenExchange(1500);
            Assert.False(offer.deactive.activeSelf);
            int power = ItemManager.numPower;
            offer.ClickExchange();
            Assert.True(DialogConfirm.Instance.gameObject.activeSelf);
            DialogConfirm.Instance.OnClickYes();

            Assert.Equal(500, DecodeData.Get("coinHalloween", 0));
            Assert.Equal("500", offer.manager.framecoin.text);
            Assert.True(Singleton<GoldInapp>.Instance.CheckGold(1000));
            Assert.Equal(power + 1, ItemManager.numPower);
            Assert.Equal("x1", UIRewardAll.instance.itemReward[1].txtValue.text);
            Assert.Equal(1, PlayerPrefs.GetInt("PackEventHalloween1000"));
            Assert.True(offer.exchageDone.activeSelf);
            Assert.False(offer.gameObject.activeSelf);
        }
    }
}
