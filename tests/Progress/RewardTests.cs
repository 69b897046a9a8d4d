using System;
using GameServer;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Progress
{
    public class RewardTests : EngineTest
    {
        readonly GameServerStandIn server = new GameServerStandIn();

        public RewardTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Start());
        }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
            server.Dispose();
            base.Dispose();
        }

        // A returning player (past the tutorial) whose last visit was yesterday comes through the first scene to Home,
        // which holds the daily gift board (28 days) and the reward panel.
        static UIDailyGiftNew ComeBackHome(int lastDay)
        {
            DateTime yesterday = DateTime.Now.AddDays(-1);
            Player.PassFirstToutorial();
            DecodeData.Set(GAMESTATE.LEVEL, 10);
            PlayerPrefs.SetInt("ResetTimeFukUser2702", 1);
            PlayerPrefs.SetInt("DayNew", yesterday.DayOfYear);
            PlayerPrefs.SetInt("YearNew", yesterday.Year);
            PlayerPrefs.SetInt("DayReturn", lastDay);
            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);
            EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Home");
            Frames(5);
            return ABIPlugins.SingletonPopup<UIDailyGiftNew>.Instance;
        }

        static T Root<T>() where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        static int Gold { get { return DecodeData.Get(GAMESTATE.GOLD, 0); } }

        [Fact]
        public void FirstDaysGiftIsOfferedOnArrivalAndCreditsItsGoldOnce()
        {
            UIDailyGiftNew gift = ComeBackHome(0);
            Assert.True(gift.gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("DayReturn"));
            Assert.True(gift.listDayBg[0].GetComponent<Button>().interactable);

            gift.ClickGetDailyGift(1);
            Assert.Equal(0, Gold);
            gift.ClickGetDailyGift(0);
            gift.ClickGetDailyGift(0);
            Assert.Equal(1000, Gold);
            Assert.Equal("1,000", UIRewardAll.instance.itemReward[0].txtValue.text);
            Assert.Equal(gift.sprReceived, gift.listDayBg[0].sprite);
        }

        [Fact]
        public void NextDayOffersTheFollowingGiftWithPastDaysClosedAndTheSameDayOffersNothingMore()
        {
            UIDailyGiftNew gift = ComeBackHome(1);
            Assert.Equal(2, PlayerPrefs.GetInt("DayReturn"));
            Assert.True(gift.listBgBlack[0].activeSelf);
            Assert.False(gift.listDayBg[0].GetComponent<Button>().interactable);
            Assert.False(gift.listBgBlack[1].activeSelf);

            gift.ClickGetDailyGift(1);
            Assert.Equal(3, PlayerPrefs.GetInt("NumPower"));
            Assert.Equal("x3", UIRewardAll.instance.itemReward[0].txtValue.text);

            SceneManager.LoadScene("Home");
            EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Home" && UnityEngine.Object.FindObjectOfType<HomeController>() != null);
            Frames(5);
            Assert.False(ABIPlugins.SingletonPopup<UIDailyGiftNew>.Instance.gameObject.activeSelf);
            Assert.Equal(2, PlayerPrefs.GetInt("DayReturn"));
            Assert.Equal(3, PlayerPrefs.GetInt("NumPower"));
        }

        [Fact]
        public void VipScreenShowsTheLevelAndThePointsStillNeededAndFillsAsPointsArrive()
        {
            DecodeData.Set(GAMESTATE.VIP, 2);
            DecodeData.Set(GAMESTATE.VIP_POINT, 4);
            VipController vip = null;
            SceneTable.Register("Vip", () =>
            {
                Root<SoundManager>();
                vip = Root<VipController>();
            });
            Assert.NotNull(Localization.LocalizationManager.Instance);
            Frames(1);
            SceneManager.LoadScene("Vip");
            EngineLoop.RunUntil(() => vip != null && vip.gameObject.activeInHierarchy);
            Frames(2);
            Assert.Equal("VIP 2", vip.txtVipNumber.text);
            Assert.Equal("4 / 6", vip.txtProgress.text);
            Assert.Equal(4f / 6, vip.progressVip.fillAmount, 3);
            Assert.Equal("You need more vip point 2 3.", vip.requied.text);

            DecodeData.Set(GAMESTATE.VIP_POINT, 7);
            Frames(1);
            Assert.Equal("7 / 6", vip.txtProgress.text);
            Assert.Equal(1f, vip.progressVip.fillAmount);
        }
    }
}
