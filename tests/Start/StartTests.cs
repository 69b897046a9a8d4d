/*
 * Startup tests. The first scene keeps its managers disabled until the language is ready, then
 * enables them and opens the Level scene, or Home once the first tutorial is passed. A language
 * choice relocalizes text, and gold spends are bounded and kept across an engine reset.
 */
using Host;
using Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Start
{
    public class StartTests : ServerTest
    {
        [Fact]
        public void FirstSceneWaitsForTheLanguageThenSwitchesTheManagersOnAndOpensTutorialOrHome()
        {
            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);
            StartupLanguageLoader loader = null;
            // The assignment inside the wait predicate keeps the found loader for the checks that
            // follow.
            EngineLoop.RunUntil(() => (loader = Object.FindObjectOfType<StartupLanguageLoader>()) != null);
            Assert.False(loader.itemManager.enabled);

            EngineLoop.RunUntil(() => ActiveScene != Scenes.First);
            Assert.Equal("Level", ActiveScene);
            Assert.True(loader.itemManager.enabled && loader.dailyQuestManager.enabled && loader.loadDataJson.enabled
                && loader.loadLevelDesign.enabled && loader.timeEvent.enabled && loader.weekyQuestManager.enabled
                && loader.achivermentManager.enabled && loader.FirebaseManager.enabled);
            Assert.True(loader.rentManager.gameObject.activeSelf && loader.FBManager.gameObject.activeSelf);

            // With the first tutorial marked passed, reloading the first scene must lead to Home
            // instead of Level.
            Player.PassFirstToutorial();
            SceneManager.LoadScene(Scenes.First);
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home"));
        }

        [Fact]
        public void ChoosingAnotherLanguageChangesWhatALocalizedTextShows()
        {
            Scenes.Register();
            SceneManager.LoadScene("Home");
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home"));
            var label = new GameObject("label");
            var text = label.AddComponent<Text>();
            label.AddComponent<LocalizedText>().key = "btn_yes";
            Assert.True(EngineLoop.RunUntil(() => text.text == "Yes"));

            var chooser = ABIPlugins.SingletonPopup<UIChooseLanguage>.Instance;
            // The index passed here is the French enum value plus one, while listImgSelect below
            // is indexed by the plain enum value.
            chooser.ClickLanguage((int)LanguageSetting.French + 1);
            Assert.Equal("Oui", text.text);
            Assert.True(chooser.listImgSelect[(int)LanguageSetting.French].activeSelf);
        }

        [Fact]
        public void GoldRefusesASpendLargerThanTheBalanceAndKeepsAValidOneAcrossAReload()
        {
            var gold = Singleton<GoldInapp>.Instance;
            Assert.True(gold.UpdateGold(100, CollectGold.Campaign));
            // A spend of 150 against the balance of 100 is refused, and a spend of 40 then leaves
            // 60.
            Assert.False(gold.UpdateGold(-150, SpendGold.UpgradeSpaceship));
            Assert.True(gold.UpdateGold(-40, SpendGold.UpgradeSpaceship));

            EngineLoop.Reset();
            // After the reset, 60 is still affordable and 61 is not. So the balance of 100 minus
            // 40 was kept, and the refused spend changed nothing.
            Assert.True(Singleton<GoldInapp>.Instance.CheckGold(60));
            Assert.False(Singleton<GoldInapp>.Instance.CheckGold(61));
        }
    }
}
