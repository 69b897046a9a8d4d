using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Start
{
    public class SceneLayoutTests : EngineTest
    {
        readonly List<string> exceptions = new List<string>();

        public SceneLayoutTests()
        {
            Application.logMessageReceived += Collect;
        }

        public override void Dispose()
        {
            Application.logMessageReceived -= Collect;
            base.Dispose();
        }

        void Collect(string message, string stackTrace, LogType type)
        {
            if (type == LogType.Exception) exceptions.Add(message);
        }

        static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

        static HomeController ComeHome()
        {
            SceneManager.LoadScene(Scenes.First);
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home"));
            Frames(5);
            return Object.FindObjectOfType<HomeController>();
        }

        [Fact]
        public void EachHomeButtonRunsOnlyItsOwnHandler()
        {
            Player.PassFirstToutorial();
            DecodeData.Set(GAMESTATE.LEVEL, 10);
            Scenes.Register();

            ComeHome().btnVip.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Vip"));
            Frames(5);
            Assert.Equal("Vip", ActiveScene);
            Assert.Equal("VIP 0", Object.FindObjectOfType<VipController>().txtVipNumber.text);

            ComeHome().btnCard.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Card"));
            Frames(5);
            Assert.Equal("Card", ActiveScene);
            Assert.Empty(exceptions);
        }

        [Fact]
        public void ABlankWavePrefabPassesThroughTheLevelAsAnEmptyWave()
        {
            Player.PassFirstToutorial();
            Scenes.Register();
            ComeHome();
            GameManager.levelScene = 1; // the level ChoseLevel's first level item gives the play scene
            SceneManager.LoadScene("Level");

            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Level1-1(Clone)") != null));
            GameObject wave = GameObject.Find("Level1-1(Clone)");
            Assert.Null(wave.GetComponent<SpawnEnemy>());
            Assert.Null(wave.GetComponent<SpawnRock>());
            Assert.Empty(Object.FindObjectsOfType<SpawnEnemy>());
            Assert.Empty(exceptions);
        }
    }
}
