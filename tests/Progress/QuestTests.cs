/*
 * Checks daily quest progress and the DailyTask screen's gold steps by driving the game from Home.
 * StartNewDay, Home and OpenDailyTask each wait on the engine loop until the wanted scene and its
 * component exist, then let two frames pass before anything is asserted. Quest state is read back
 * through PlayerPrefs and DailyQuestManager's static fields. The day's gold counters are seeded
 * through PlayerPrefs keys, and the saved Day and Year decide whether they count as today's.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.Progress
{
    public class QuestTests : ServerTest
    {
        /// <summary>
        /// The quest numbers today's endless quest is expected to be drawn from; the second test
        /// also takes a number from here that is not today's.
        /// </summary>
        static readonly int[] EndlessQuests = { 15, 16, 20 };

        // A new day's quests, drawn as Home draws them on a player's arrival.
        static int StartNewDay()
        {
            // Arrival at Home at level 10 is what draws the day's quests, so the static field is
            // read only after it.
            ComeHome(10);
            return DailyQuestManager.endless_Quest;
        }

        // The DailyTask screen, from Home's button.
        static DailyTaskView OpenDailyTask(HomeController home)
        {
            home.btnDailyTask.onClick.Invoke();
            DailyTaskView tasks = null;
            // The assignment inside the condition keeps the view found on the frame the wait
            // succeeds; the scene check runs first, so no search is made while the old scene is
            // still active.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "DailyTask" && (tasks = UnityEngine.Object.FindObjectOfType<DailyTaskView>()) != null));
            Frames(2);
            return tasks;
        }

        static string Words(LocalizationKey key) { return Localization.LocalizationManager.Instance.GetLocalizedValue(key); }

        /// <summary>
        /// Quest numbers are 1-based while the list is 0-based: quest 15 reads element 14's
        /// requirement.
        /// </summary>
        static int Require(int quest) { return LoadDataJson.instance.listDailyQuest[quest - 1].require; }

        /// <summary>
        /// A missing key reads as 0, the unclaimable state; a slot reads 1 once its quest's
        /// requirement is met.
        /// </summary>
        static int ClaimState(int index) { return PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + index, 0); }

        [Fact]
        public void TodaysQuestProgressesAndBecomesClaimableWhenItsRequirementIsMet()
        {
            int quest = StartNewDay();
            Assert.Contains(quest, EndlessQuests);
            // One short of the requirement, the value is saved to PlayerPrefs, but claim slot 3
            // stays 0 and no notification is raised.
            DailyQuestManager.UpdateData(Require(quest) - 1, TypeDailyQuest.ENDLESS, quest);
            Assert.Equal(Require(quest) - 1, PlayerPrefs.GetInt("endless_Value"));
            Assert.Equal(0, ClaimState(3));
            Assert.False(DailyQuestManager.GetNotifiCation());

            // The last unit lands the value exactly on the requirement, which flips claim slot 3
            // to 1 and turns the notification on.
            DailyQuestManager.UpdateData(1, TypeDailyQuest.ENDLESS, quest);
            Assert.Equal(Require(quest), DailyQuestManager.endless_Value);
            Assert.Equal(1, ClaimState(3));
            Assert.True(DailyQuestManager.GetNotifiCation());
        }

        [Fact]
        public void QuestsOutsideTodaysSetAndQuestsAlreadyClaimableDoNotProgress()
        {
            int quest = StartNewDay();
            // Any endless quest other than today's, so the first update targets a quest outside
            // today's set.
            int notToday = EndlessQuests.First(q => q != quest);
            DailyQuestManager.UpdateData(Require(notToday), TypeDailyQuest.ENDLESS, notToday);
            // Today's quest number with the wrong kind, BOSS, must not count toward the endless
            // value either.
            DailyQuestManager.UpdateData(Require(quest), TypeDailyQuest.BOSS, quest);
            Assert.Equal(0, DailyQuestManager.endless_Value);
            Assert.Equal(0, ClaimState(3));

            DailyQuestManager.UpdateData(Require(quest), TypeDailyQuest.ENDLESS, quest);
            // Once the quest is claimable, further progress is ignored: after these 5 extra units
            // the saved value is still the requirement.
            DailyQuestManager.UpdateData(5, TypeDailyQuest.ENDLESS, quest);
            Assert.Equal(Require(quest), PlayerPrefs.GetInt("endless_Value"));
            Assert.Equal(1, ClaimState(3));
        }

        [Fact]
        public void DailyTasksShowTheDaysGoldAndPayEachStepOnceUntilANewDay()
        {
            // 1,000 campaign and 1,000 boss gold made today, saved by an earlier run of the program.
            PlayerPrefs.SetInt("DTCampaign", 1000);
            PlayerPrefs.SetInt("DTBoss", 1000);
            // Today's Day and Year mark the saved gold as today's, so the screen shows it instead
            // of starting a new day.
            PlayerPrefs.SetInt("Day", DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt("Year", DateTime.Now.Year);
            HomeController home = ComeHome(10);
            ABIPlugins.SingletonPopup<UIDailyGiftNew>.Instance.ClickGetDailyGift(0); // the day's gift, offered on arrival
            // The gift's reward result is waited for and claimed before DailyTask is opened.
            Assert.True(EngineLoop.RunUntil(() => UIRewardAll.instance.uiRewardResult.activeSelf));
            UIRewardAll.instance.ClickClaim();
            DailyTaskView tasks = OpenDailyTask(home);
            // 1,000 campaign gold fills the campaign bar, while the all-collection bar is half
            // full.
            Assert.Equal(1f, tasks.viewCampaign.fillAmount);
            Assert.Equal(0.5f, tasks.viewAllCollection.fillAmount);
            int gold = Gold;
            tasks.btn1000.onClick.Invoke();
            tasks.btn1000.onClick.Invoke();
            tasks.btn2000.onClick.Invoke();
            tasks.btn3000.onClick.Invoke();
            // Four taps, with the first step tapped twice, pay 1,500 in all.
            Assert.Equal(gold + 1500, Gold);

            Singleton<EventBackButton>.Instance.HandlerClick();
            tasks = OpenDailyTask(Home());
            // Reopened the same day, the first step reads done and another tap pays nothing.
            Assert.Equal(Words(LocalizationKey.btn_done), tasks.txtClaim1.text);
            tasks.btn1000.onClick.Invoke();
            Assert.Equal(gold + 1500, Gold);

            // Moving the saved day back one makes the next opening see a new day.
            PlayerPrefs.SetInt("Day", DateTime.Now.DayOfYear - 1); // the marker of yesterday's visit
            Singleton<EventBackButton>.Instance.HandlerClick();
            tasks = OpenDailyTask(Home());
            // A new day clears the collection bar and the ClickOne flag, and saves today as the
            // Day.
            Assert.Equal(0f, tasks.viewAllCollection.fillAmount);
            Assert.Equal(0, PlayerPrefs.GetInt("ClickOne"));
            Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("Day"));
        }

        // Gold won in a level on a new day, before DailyTask is first opened, shows there and is claimed; yesterday's is gone.
        [Fact]
        public void GoldWonBeforeTheDaysFirstDailyTaskVisitShowsThereAndIsClaimed()
        {
            PlayerPrefs.SetInt("DTBoss", 1000); // made yesterday, saved by an earlier run of the program
            PlayerPrefs.SetInt("Day", DateTime.Now.DayOfYear - 1);
            PlayerPrefs.SetInt("Year", DateTime.Now.Year);
            // These static counters persist between tests in one process, so they are zeroed
            // before the level is played.
            DailyTaskManager.goldCampaign = DailyTaskManager.goldBoss = DailyTaskManager.goldEndless = DailyTaskManager.goldPVP = 0; // as a new run starts
            ComeHome(1).btnSingleplayer.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ChoseLevel" && UIChooseLevel.instance != null));
            Frames(2);
            UIChooseLevel.instance.listLevel[0].btnLevel.onClick.Invoke();
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.PlayCampaign();
            // The fight starts only once GameManager exists in the Level scene and its countMove
            // has reached 2.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Level" && GameManager.Instance != null && GameManager.Instance.countMove == 2));
            Assert.True(Play.CampaignTests.Fight(() => GameManager.state == GameManager.State.Win));
            Assert.True(EngineLoop.RunUntil(() => UIGameplay.instance.dialogWin.activeSelf));
            UIGameplay.instance.btnHomeWin.onClick.Invoke();

            DailyTaskView tasks = OpenDailyTask(Home());
            Assert.Equal(1f, tasks.viewCampaign.fillAmount); // level 1's 1,100 gold, at the task's 1,000
            // Yesterday's 1,000 boss gold is dropped on the new day's first visit, so the boss bar
            // is empty.
            Assert.Equal(0f, tasks.viewBoss.fillAmount);
            int gold = Gold;
            tasks.btn1000.onClick.Invoke();
            // The campaign step pays 500 from today's level gold alone.
            Assert.Equal(gold + 500, Gold);
        }

        static HomeController Home()
        {
            HomeController home = null;
            // The same wait as OpenDailyTask, for Home after a scene change.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home" && (home = UnityEngine.Object.FindObjectOfType<HomeController>()) != null));
            Frames(2);
            return home;
        }
    }
}
