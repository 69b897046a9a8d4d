using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.Progress
{
    public class QuestTests : EngineTest
    {
        static readonly int[] EndlessQuests = { 15, 16, 20 };

        // The quest data and manager as the first scene holds them, with a new day's quests drawn as the home screen does.
        static int StartNewDay()
        {
            Attach<LoadDataJson>();
            Attach<DailyQuestManager>();
            Frames(1);
            DailyQuestManager.instance.ActiveDailyQuest();
            return DailyQuestManager.endless_Quest;
        }

        static int Require(int quest) { return LoadDataJson.instance.listDailyQuest[quest - 1].require; }

        static int ClaimState(int index) { return PlayerPrefs.GetInt(GAMESTATE.PREF_CLAIM_ITEM_QUEST + index, 0); }

        [Fact]
        public void TodaysQuestProgressesAndBecomesClaimableWhenItsRequirementIsMet()
        {
            int quest = StartNewDay();
            Assert.Contains(quest, EndlessQuests);
            DailyQuestManager.UpdateData(Require(quest) - 1, TypeDailyQuest.ENDLESS, quest);
            Assert.Equal(Require(quest) - 1, PlayerPrefs.GetInt("endless_Value"));
            Assert.Equal(0, ClaimState(3));
            Assert.False(DailyQuestManager.GetNotifiCation());

            DailyQuestManager.UpdateData(1, TypeDailyQuest.ENDLESS, quest);
            Assert.Equal(Require(quest), DailyQuestManager.endless_Value);
            Assert.Equal(1, ClaimState(3));
            Assert.True(DailyQuestManager.GetNotifiCation());
        }

        [Fact]
        public void QuestsOutsideTodaysSetAndQuestsAlreadyClaimableDoNotProgress()
        {
            int quest = StartNewDay();
            int notToday = EndlessQuests.First(q => q != quest);
            DailyQuestManager.UpdateData(Require(notToday), TypeDailyQuest.ENDLESS, notToday);
            DailyQuestManager.UpdateData(Require(quest), TypeDailyQuest.BOSS, quest);
            Assert.Equal(0, DailyQuestManager.endless_Value);
            Assert.Equal(0, ClaimState(3));

            DailyQuestManager.UpdateData(Require(quest), TypeDailyQuest.ENDLESS, quest);
            DailyQuestManager.UpdateData(5, TypeDailyQuest.ENDLESS, quest);
            Assert.Equal(Require(quest), PlayerPrefs.GetInt("endless_Value"));
            Assert.Equal(1, ClaimState(3));
        }
    }
}
