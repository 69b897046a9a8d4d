using System;
using GameServer;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Events
{
    public class ModesTests : EngineTest
    {
        readonly GameServerStandIn server = new GameServerStandIn();

        public ModesTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Start());
        }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
            server.Dispose();
            base.Dispose();
        }

        static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

        // A player past the tutorial at the given level comes from the first scene to Home, then opens the asked scene.
        static void Open(string scene, int level = 20)
        {
            Player.PassFirstToutorial();
            DecodeData.Set(GAMESTATE.LEVEL, level);
            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home"));
            Frames(2);
            Singleton<WaitScene>.Instance.LoadScene(scene);
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == scene));
            Frames(2);
        }

        // The player clears the wave on screen: its object goes, as a spawner's wave goes when its last enemy is gone.
        static int ClearWave()
        {
            Transform wave = null;
            EngineLoop.RunUntil(() => (wave = Array.Find(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name.EndsWith("(Clone)") && t.parent == null)) != null, 600);
            if (wave == null) return 0;
            UnityEngine.Object.Destroy(wave.gameObject);
            Frames(1);
            return 1;
        }

        [Fact]
        public void EndlessRunStartsThroughLoadingEndLessWithGeneratedWavesAndItsWinShowsTheMilestone()
        {
            Open("ChoseLevel");
            UIChooseLevel choose = UIChooseLevel.instance;
            choose.btnEndless.onClick.Invoke();
            choose.btnPlayEndless.onClick.Invoke();
            ABIPlugins.SingletonPopup<UICustomItem>.Instance.PlayCampaign();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "LoadingEndLess"));
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "EndLess"));
            Assert.True(EngineLoop.RunUntil(() => EndlessLevelGenerator.Instance.levels.Count > 0));
            Assert.Equal(10, EndlessLevelGenerator.Instance.levels.Count);

            int cleared = 0;
            while (GameManager.state != GameManager.State.Win && cleared < 12) cleared += ClearWave();
            Assert.True(EngineLoop.RunUntil(() => UIGameplay.instance.dialogWin.activeSelf));
            Assert.Equal(10, cleared);
            Assert.Equal(2, EndlessLevelGenerator.GetSaveMileStone);
            var win = UIGameplay.instance.dialogWin.GetComponent<UIEndlessWin>();
            Assert.True(win.groupReward[(int)EndlessRewardType.Gold].activeSelf);
            Assert.Equal("x5,000", win.rewardQualityTexts[(int)EndlessRewardType.Gold].text);
            Assert.True(DecodeData.Get(GAMESTATE.GOLD, 0) >= 5000);
        }
    }
}
