using System;
using ABIPlugins;
using GameServer;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Pvp
{
    public class MatchTests : EngineTest
    {
        readonly GameServerStandIn server = new GameServerStandIn();

        public MatchTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Start());
        }

        public override void Dispose()
        {
            PhotonNetwork.Disconnect();
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
            server.Dispose();
            base.Dispose();
        }

        static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

        static void OpenPvPHome()
        {
            Scenes.Register();
            Player.PassFirstToutorial();
            SceneManager.LoadScene(Scenes.First);
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home"));
            Singleton<WaitScene>.Instance.LoadScene("EndLessChose"); // what Home's multiplayer button loads (HomeController.ClickMultiplayer)
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "EndLessChose"));
        }

        [Fact]
        public void MultiplayerFromHomeOpensThePvPHomeWithThePlayersLeague()
        {
            OpenPvPHome();
            Frames(2);
            Assert.Equal("Fly League", UnityEngine.Object.FindObjectOfType<UIPvPModeManager>().status.text);
        }

        [Fact]
        public void OneVersusOneQuickPlayReachesItsRoomThenTheMatchWhichTheWaitingTimeoutEnds()
        {
            Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.Campaign);
            OpenPvPHome();
            ItemManager.maxPlayer = 2;
            PvPGameFlowHandler flow = TSingleton<PvPGameFlowHandler>.Instance;
            flow.SetPhotoEventCallback(PVPMode.PVPSingle);
            PvPGameConfig config = PvPGameConfig.CreateGameConfig(2, 1000, BetType.Gold);
            UIQuickPlay1vs1.GetQuickRoomFilter(config, ItemManager.combatPower, filter =>
            {
                ItemManager.ParsePvPRandomConfig(ref config);
                config.roomFilters = filter;
                flow.QuickPlay(config);
            });
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "RoomPVP2"));
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "MultiPlayerGame", 1800));
            Assert.False(Singleton<GoldInapp>.Instance.CheckGold(1000));
            Assert.True(EngineLoop.RunUntil(() => PopupManager.Instance.popupStacks.Count > 0, 1800));
            Assert.True(Singleton<GoldInapp>.Instance.CheckGold(1000));
            System.Console.WriteLine(string.Join("\n", server.Served));
        }

        [Fact]
        public void TwoVersusTwoQuickPlayReachesTheTeamRoomThenTheMatch()
        {
            DecodeData.Set(GAMESTATE.LEVEL, 8);
            Singleton<GoldInapp>.Instance.UpdateGold(20000, CollectGold.Campaign);
            OpenPvPHome();
            ItemManager.combatPower = 70000;
            UIQickPlay2vs2 popup = SingletonPopup<UIQickPlay2vs2>.Instance;
            popup.Show();
            popup.btnGold20000.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "RoomPvPTeam"));
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "4PlayerTeamGame", 1800));
            Assert.True(EngineLoop.RunUntil(() => PopupManager.Instance.popupStacks.Count > 0, 1800));
        }
    }
}
