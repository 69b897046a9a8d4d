using System;
using System.IO;
using System.Linq;
using ABIPlugins;
using Clan;
using Game.Tests.Net;
using GameServer;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Clan
{
    public class ClanHomeTests : EngineTest
    {
        readonly GameServerStandIn server = new GameServerStandIn();

        public ClanHomeTests()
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

        static string Dialog { get { return SingletonPopup<DialogConfirm>.Instance.gameObject.activeSelf ? SingletonPopup<DialogConfirm>.Instance.textContent.text : null; } }

        // A player past level 20 with an id taps Home's clan button and comes to ClanHome.
        static void EnterClanHome()
        {
            Player.PassFirstToutorial();
            DecodeData.Set(GAMESTATE.LEVEL, 30);
            PlayerPrefs.SetString("currentID", "player-1");
            PlayerPrefs.SetString("NameUser", "Ace");
            GAMESTATE.isClan = true;
            Singleton<GoldInapp>.Instance.UpdateGold(150000, CollectGold.Campaign);
            Singleton<GoldInapp>.Instance.UpdateCrystal(30, CollectCrystal.Achievement);
            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home"));
            Object.FindObjectOfType<HomeController>().ClickClan();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ClanHome"));
            Frames(2);
        }

        // A screen of ClanHome, as its button opens it.
        static T Open<T>() where T : PopupClan
        {
            T popup = Object.FindObjectOfType<ClanHomeManager>().GetComponentsInChildren<T>(true).Single();
            popup.gameObject.SetActive(true);
            popup.Show();
            Frames(2);
            return popup;
        }

        [Fact]
        public void AClanIsCreatedFromClanHomeButNotWithAnEmptyName()
        {
            EnterClanHome();
            var create = Open<PopupCreatClan>();
            create.btnCreat.onClick.Invoke();
            Assert.Equal("Clan txt68", Dialog);
            Assert.DoesNotContain("/api1/mihawk/pack CreateClanRequest", server.Served);

            create.clanName.text = "Stars";
            create.btnCreat.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => server.Served.Count(s => s.EndsWith(" ReadClanInfoRequest")) == 2));
            Assert.Contains("/api1/mihawk/pack CreateClanRequest", server.Served);
        }
    }
}
