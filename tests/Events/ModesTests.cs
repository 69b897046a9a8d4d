using System;
using System.IO;
using BraroTo.Message.Impl.WorldBoss;
using Game.Tests.Net;
using GameDevWare.Serialization;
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

        // A server that answers the world boss read with a boss that is on.
        static ScriptedServer BossOn()
        {
            var response = new ReadWorldBossConfigResponse();
            response.boss = new WorldBossConfig { id = 7, startHp = 1000000, currHp = 900000 };
            var body = new MemoryStream();
            MsgPack.Serialize(response, body, SerializationOptions.SuppressTypeInformation);
            return new ScriptedServer(200, body.ToArray());
        }

        [Fact]
        public void WorldBossIsReadFoughtInBossWorldPlayUntilItsTimerEndsAndTheDamageIsPushed()
        {
            Open("Home");
            GAMESTATE.user_id = "u1";
            using (ScriptedServer boss = BossOn())
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", boss.Url);
                BossWorldHomeController.instance.AddActionBtn();
                Assert.True(EngineLoop.RunUntil(() => ActiveScene == "BossWorldLoopy"));
                Assert.True(EngineLoop.RunUntil(() => GAMESTATE.bossWorld.id == 7));
            }
            Assert.True(GAMESTATE.isBossWorldGoing);
            Assert.True(GameManagerBossWord.instance.btnPlay.gameObject.activeSelf);
            Environment.SetEnvironmentVariable("GAME_SERVER", server.BaseUrl);

            GameManagerBossWord.instance.btnPlay.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "BossWorldPlay" && UIGameplay.instance != null));
            Frames(60);
            Assert.False(UIGameplay.instance.dialogOutOfTime.activeSelf);

            // The fight's last ten seconds (of its ten minutes), with the damage the player has dealt.
            GameManager.Instance.timeController.timebonus = 590;
            ItemManager.totalDameInTurn = 1234;
            Assert.True(EngineLoop.RunUntil(() => UIGameplay.instance.dialogOutOfTime.activeSelf, 1200));
            Assert.True(GameManager.Instance.timeController.timebonus >= 600);
            Assert.True(EngineLoop.RunUntil(() => Array.Exists(server.Served, s => s.EndsWith("DamageWorldBossRequest"))));
            Assert.Equal("1,234", UIGameplay.instance.dialogOutOfTime.GetComponent<UiLoseBossWorld>().txtTotalDame.text);
        }
    }
}
