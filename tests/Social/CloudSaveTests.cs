/*
 * Checks cloud save syncing against the test server. Each test starts at 500 gold.
 * ProgressWithGold builds the serialized save data a device would hold at a given gold amount and
 * then puts gold back. The tests cover the single upload after install, newer server data
 * replacing local data, an empty load changing nothing, another device's data waiting for the
 * player's consent, and Facebook and Google sign-in linking the device.
 */
using System;
using System.Linq;
using BraroTo;
using BraroTo.Data;
using BraroTo.Message.Impl;
using Facebook.Unity;
using JsonFx.Json;
using Localization;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    public class CloudSaveTests : ServerTest
    {
        public CloudSaveTests()
        {
            // The 500 gold that the tests' Gold asserts use as the unchanged baseline.
            Singleton<GoldInapp>.Instance.UpdateGold(500, CollectGold.Campaign);
            Words = LocalizationManager.Instance; // started by the first scene in the game
            Frames(1);
        }

        readonly LocalizationManager Words;

        /// <summary>
        /// Counts exact matches, not suffixes.
        /// </summary>
        int Count(string served) { return server.Served.Count(s => s == served); }

        static string ProgressWithGold(int gold)
        {
            // For example, at 500 gold, ProgressWithGold(900) adds 400, serializes, then spends
            // 500 − 900 = −400 to return to 500. The restore always targets 500, so it only undoes
            // the change when gold started at 500.
            Singleton<GoldInapp>.Instance.UpdateGold(gold - Gold, CollectGold.Campaign);
            string json = JsonWriter.Serialize(SyncDataUtil.GetAllPlayerPrefData());
            Singleton<GoldInapp>.Instance.UpdateGold(500 - gold, SpendGold.UpgradeSpaceship);
            return json;
        }

        [Fact]
        public void TheFirstSyncAfterInstallSendsTheProgressOnceAndNewerServerProgressReplacesIt()
        {
            const string save = "/api1/as/pack SaveGameVersionedRequest";
            var sync = Singleton<SyncGameManager>.Instance;
            sync.SyncOnReinstall();
            Assert.True(EngineLoop.RunUntil(() => PlayerPrefs.HasKey("lastSyncId")));
            // A second call once lastSyncId exists; after 120 frames, still only one save request
            // may have been served.
            sync.SyncOnReinstall();
            Frames(120);
            Assert.Equal(1, Count(save));
            Assert.Equal(500, Gold);

            string newer = ProgressWithGold(900);
            DialogConfirm dialog = ABIPlugins.SingletonPopup<DialogConfirm>.Instance;
            // The server refuses the save and returns its own data at version 7; the client adopts
            // it, reaching 900 gold and storing version 7 for this device's id.
            using (Answer(new SaveGameVersionedResponse { accepted = false, data = newer, version = 7 }))
            {
                sync.SaveData();
                Assert.True(EngineLoop.RunUntil(() => Gold == 900));
            }
            Assert.Equal(7, SyncUtils.GetVersionByID(SyncUtils.GetDeviceId()));
            Assert.True(EngineLoop.RunUntil(() => ABIPlugins.PopupManager.Instance.popupStacks.Contains(dialog)));
            Assert.Equal(Words.GetLocalizedValue("txt_msg_sync_device_success"), dialog.textContent.text);
        }

        [Fact]
        public void LoadingAnEmptyAnswerChangesNothingAndAnotherDevicesProgressIsAppliedOnlyIfThePlayerAgrees()
        {
            (SyncData data, bool found)? answer = null;
            // The callback only records the result and the consent callback, so the test decides
            // when to agree.
            Action<bool> agree = null;
            SysnFacebookDataEvent ask = (data, found, callback) => { answer = (data, found); agree = callback; };
            SavedGameManager.Instance.SyncOnReinstall(ask);
            Assert.True(EngineLoop.RunUntil(() => answer != null));
            Assert.False(answer.Value.found);
            Assert.Contains("/api1/as/pack LoadGameRequest", server.Served);
            Assert.Equal(500, Gold);

            // Replacing the device id makes the data read as another device's.
            string other = ProgressWithGold(900).Replace(SyncUtils.GetDeviceId(), "other-phone");
            using (Answer(new LoadGameResponse { data = new SavedData { id = "x", data = other } }))
            {
                PlayerPrefs.SetInt("firstOpen", 1);
                answer = null;
                SavedGameManager.Instance.SyncOnReinstall(ask);
                Assert.True(EngineLoop.RunUntil(() => answer != null));
            }
            Assert.True(answer.Value.found);
            // Gold stays unchanged until consent; agree(true) applies the other device's 900 at
            // once.
            Assert.Equal(500, Gold);
            agree(true);
            Assert.Equal(900, Gold);
        }

        // Facebook signs in the device's local player: the game takes their id and name, tells the player and, once
        // told, links the device to that id; Google Play signs in the same player.
        [Fact]
        public void SignInGivesTheDevicesPlayerWhomTheDeviceIsLinkedTo()
        {
            // The stored name becomes GAMESTATE.name after the Facebook login.
            PlayerPrefs.SetString("NameUser", "Rosa");
            bool? reported = null;
            var fb = SingletonGame<FBManager>.Instance;
            fb.OnLoginClick(ok => reported = ok);
            Frames(2);
            Assert.True(FB.IsLoggedIn);
            Assert.True(fb.isLogin);
            Assert.True(reported);
            Assert.Equal(AccessToken.CurrentAccessToken.UserId, GAMESTATE.user_id);
            Assert.Equal("Rosa", GAMESTATE.name);
            DialogConfirm dialog = ABIPlugins.SingletonPopup<DialogConfirm>.Instance;
            Assert.Equal(Words.GetLocalizedValue("txt_login_success"), dialog.textContent.text);
            // The link request is awaited only after the dialog is dismissed.
            dialog.OnClickOk();
            var sync = Singleton<SyncGameManager>.Instance;
            Assert.Equal(AccountType.Facebook, sync.GetLoggedInAccount());
            Assert.True(EngineLoop.RunUntil(() => server.Served.Contains("/api1/as/pack LinkDeviceToSocialRequest")));

            sync.google.LogIn();
            Assert.True(EngineLoop.RunUntil(() => Dialog == Words.GetLocalizedValue("txt_login_success")));
            // Google returns the same id that Facebook set.
            Assert.Equal(GAMESTATE.user_id, sync.google.GetId());
        }
    }
}
