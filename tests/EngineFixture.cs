using System;
using System.IO;
using Game.Tests.Net;
using GameServer;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from an empty engine (no objects, clock at zero) and a new player (no PlayerPrefs).
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            // Statics and saved prefs outlive a test, so both are cleared before the test body
            // runs.
            EngineLoop.Reset();
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// The engine is reset again so no object or running loop carries over to the next test.
        /// </summary>
        public virtual void Dispose() { EngineLoop.Reset(); }

        protected static T Attach<T>(string name = null) where T : Component
        {
            // The object is named after the component's type unless a name is given.
            return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        }

        // A root as a scene file holds it: created switched off, switched on with its scene.
        protected static T Inactive<T>() where T : Component
        {
            // The object is switched off before the component is added, so Unity holds back its
            // Awake until the object is activated.
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        protected static void Frames(int count) { EngineLoop.Run(count); }

        protected static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

        protected static int Gold { get { return DecodeData.Get(GAMESTATE.GOLD, 0); } }

        protected static bool Balance(int gold, int crystal)
        {
            GoldInapp wallet = Singleton<GoldInapp>.Instance;
            // Each check asks for the amount and for one more, so only the exact balance passes.
            // With 50000 gold, CheckGold(50000) must hold and CheckGold(50001) must not.
            return wallet.CheckGold(gold) && !wallet.CheckGold(gold + 1) && wallet.CheckCrystal(crystal) && !wallet.CheckCrystal(crystal + 1);
        }

        // The text of the game's dialog while it is shown.
        protected static string Dialog { get { return ABIPlugins.SingletonPopup<DialogConfirm>.Instance.gameObject.activeSelf ? ABIPlugins.SingletonPopup<DialogConfirm>.Instance.textContent.text : null; } }

        // The exceptions the game logs while it runs an action.
        protected static System.Collections.Generic.List<string> Failures(Action action)
        {
            var failures = new System.Collections.Generic.List<string>();
            // Only logs of type Exception are kept; errors and warnings pass by.
            Application.LogCallback failed = (text, stack, type) => { if (type == LogType.Exception) failures.Add(text); };
            Application.logMessageReceived += failed;
            action();
            Application.logMessageReceived -= failed;
            return failures;
        }

        // A player past the tutorial at the given level comes from the first scene to Home.
        protected static HomeController ComeHome(int level = 0)
        {
            // The tutorial flag and the level are written before the first scene loads, so its
            // start-up reads them.
            Player.PassFirstToutorial();
            DecodeData.Set(GAMESTATE.LEVEL, level);
            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);
            HomeController home = null;
            // The predicate also captures the HomeController once Home is the active scene.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home" && (home = UnityEngine.Object.FindObjectOfType<HomeController>()) != null));
            Frames(2);
            return home;
        }
    }

    // The game-server stand-in runs on loopback for each test, and GAME_SERVER sends the game's requests to it.
    public abstract class ServerTest : EngineTest
    {
        protected readonly GameServerStandIn server = new GameServerStandIn();

        protected ServerTest()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Start());
        }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
            server.Dispose();
            base.Dispose();
        }

        // A server that answers the next requests with one response of the game.
        protected static ScriptedServer Answer(object response)
        {
            var body = new MemoryStream();
            // The response is written as MsgPack without type information, matching what the game
            // reads.
            GameDevWare.Serialization.MsgPack.Serialize(response, body, GameDevWare.Serialization.SerializationOptions.SuppressTypeInformation);
            var scripted = new ScriptedServer(200, body.ToArray());
            // From here on, requests go to the scripted server until GAME_SERVER changes. The
            // caller owns and disposes it.
            Environment.SetEnvironmentVariable("GAME_SERVER", scripted.Url);
            return scripted;
        }
    }
}
