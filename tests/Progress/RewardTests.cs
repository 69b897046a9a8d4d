/*
 * Checks the daily gift board, the VIP screen and the card screen as a returning player sees them.
 * ComeBackHome seeds the saved return-day keys with yesterday's date and the last claimed day,
 * arrives at Home, and hands back the gift popup whose buttons and backgrounds the tests read.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Progress
{
    public class RewardTests : ServerTest
    {
        // A returning player (past the tutorial) whose last visit was yesterday comes through the first scene to Home,
        // which holds the daily gift board (28 days) and the reward panel.
        static UIDailyGiftNew ComeBackHome(int lastDay)
        {
            // Yesterday's date in DayNew and YearNew makes today a new day; arrival then raises
            // DayReturn by one, so 0 becomes 1 and 1 becomes 2.
            DateTime yesterday = DateTime.Now.AddDays(-1);
            PlayerPrefs.SetInt("ResetTimeFukUser2702", 1);
            PlayerPrefs.SetInt("DayNew", yesterday.DayOfYear);
            PlayerPrefs.SetInt("YearNew", yesterday.Year);
            PlayerPrefs.SetInt("DayReturn", lastDay);
            ComeHome(10);
            return ABIPlugins.SingletonPopup<UIDailyGiftNew>.Instance;
        }

        [Fact]
        public void FirstDaysGiftIsOfferedOnArrivalAndCreditsItsGoldOnce()
        {
            UIDailyGiftNew gift = ComeBackHome(0);
            Assert.True(gift.gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("DayReturn"));
            Assert.True(gift.listDayBg[0].GetComponent<Button>().interactable);

            // Day 2's gift is not today's, so it credits nothing; today's gift tapped twice
            // credits 1,000 only once.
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
            // Past day 0 is darkened and locked, while day 1, today's, stays open.
            Assert.True(gift.listBgBlack[0].activeSelf);
            Assert.False(gift.listDayBg[0].GetComponent<Button>().interactable);
            Assert.False(gift.listBgBlack[1].activeSelf);

            gift.ClickGetDailyGift(1);
            Assert.Equal(3, PlayerPrefs.GetInt("NumPower"));
            Assert.Equal("x3", UIRewardAll.instance.itemReward[0].txtValue.text);

            // Reloading Home on the same day shows no gift popup and leaves DayReturn and NumPower
            // as they were.
            SceneManager.LoadScene("Home");
            EngineLoop.RunUntil(() => ActiveScene == "Home" && UnityEngine.Object.FindObjectOfType<HomeController>() != null);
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
            ComeHome(10).btnVip.onClick.Invoke();
            VipController vip = null;
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Vip" && (vip = UnityEngine.Object.FindObjectOfType<VipController>()) != null));
            Frames(2);
            Assert.Equal("VIP 2", vip.txtVipNumber.text);
            Assert.Equal("4 / 6", vip.txtProgress.text);
            // 4 of 6 points gives a fill of 4/6, compared to three decimals.
            Assert.Equal(4f / 6, vip.progressVip.fillAmount, 3);
            Assert.Equal("You need more vip point 2 3.", vip.requied.text);

            // The screen takes up the new points within one frame; the text shows 7 / 6 while the
            // bar stops at full.
            DecodeData.Set(GAMESTATE.VIP_POINT, 7);
            Frames(1);
            Assert.Equal("7 / 6", vip.txtProgress.text);
            Assert.Equal(1f, vip.progressVip.fillAmount);
        }
    

        [Fact]
        public void CardScreenShowsEachCardsLevel()
        {
            // Card power level 2 selects sprite 2 on the ImageChange at index 3.
            DecodeData.Set(GAMESTATE.CARD_POWER, 2);
            ComeHome(10).btnCard.onClick.Invoke();
            CardManager cards = null;
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Card" && (cards = UnityEngine.Object.FindObjectOfType<CardManager>()) != null));
            Frames(2);
            ImageChange power = cards.changeList[3];
            Assert.Same(power.listSprite[2], power.GetComponent<UnityEngine.UI.Image>().sprite);
        }
    }
}
