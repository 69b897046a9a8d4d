/*
 * Drives PvP matchmaking against Photon and the test server, from the PvP home through rooms into
 * matches and their results. OpenPvPHome reaches the EndLessChose scene directly through
 * WaitScene. MatchStarts is shared by both quick-play tests: it waits for the match scene and for
 * every player's loaded report, then checks that the match outlives the waiting timeout. Dispose
 * disconnects Photon before the base teardown, so no room or connection carries over into the next
 * test.
 */
using System;
using ABIPlugins;
using UnityEngine;
using Xunit;

namespace Game.Tests.Pvp
{
    public class MatchTests : ServerTest
    {
        public override void Dispose()
        {
            PhotonNetwork.Disconnect();
            base.Dispose();
        }

        static void OpenPvPHome(int level = 0)
        {
            ComeHome(level);
            Singleton<WaitScene>.Instance.LoadScene("EndLessChose"); // what Home's multiplayer button loads (HomeController.ClickMultiplayer)
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "EndLessChose"));
        }

        [Fact]
        public void MultiplayerFromHomeOpensThePvPHomeWithThePlayersLeague()
        {
            PlayerPrefs.SetInt("CombatPower", 100000);
            OpenPvPHome();
            Frames(2);
            Assert.Equal("Owl League", UnityEngine.Object.FindObjectOfType<UIPvPModeManager>().status.text);
        }

        // The match scene loads and the matchmade opponents report their match loaded, so the match starts: the game's
        // waiting timeout does not end it.
        static void MatchStarts(string matchScene, int bet)
        {
            // Matchmaking can be slow, so the scene gets up to 1,800 frames to appear.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == matchScene, 1800));
            // The stake was taken on entry, so the same bet can no longer be paid.
            Assert.False(Singleton<GoldInapp>.Instance.CheckGold(bet));
            // Every player in the room must carry property d set to 1 before the wait below
            // starts.
            Assert.True(EngineLoop.RunUntil(() => Array.TrueForAll(PhotonNetwork.playerList, p => Equals(p.CustomProperties["d"], 1)), 1800));
            // The wait spans 16 s at 60 frames a second; if the match ended in that span, a dialog
            // would show or the state would leave Playing.
            Frames(16 * 60);
            Assert.Null(Dialog);
            Assert.Equal(GameManager.State.Playing, GameManager.state);
        }

        [Fact]
        public void OneVersusOneQuickPlayFillsItsRoomStartsTheMatchAndEndsItAfterThePlayersDeath()
        {
            Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.Campaign);
            OpenPvPHome();
            // A two-player room for 1v1.
            ItemManager.maxPlayer = 2;
            PvPGameFlowHandler flow = TSingleton<PvPGameFlowHandler>.Instance;
            flow.SetPhotoEventCallback(PVPMode.PVPSingle);
            PvPGameConfig config = PvPGameConfig.CreateGameConfig(2, 1000, BetType.Gold);
            // The filter arrives through the callback, so quick play starts only inside it, after
            // the random config is parsed.
            UIQuickPlay1vs1.GetQuickRoomFilter(config, ItemManager.combatPower, filter =>
            {
                ItemManager.ParsePvPRandomConfig(ref config);
                config.roomFilters = filter;
                flow.QuickPlay(config);
            });
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "RoomPVP2"));
            Assert.True(EngineLoop.RunUntil(() => PhotonNetwork.room != null));
            // This player created the room: its a2 property carries the first filter, it holds one
            // player and this client is master until an opponent fills it.
            Assert.Equal(config.roomFilters[0], PhotonNetwork.room.CustomProperties["a2"]);
            Assert.Equal(1, PhotonNetwork.room.PlayerCount);
            Assert.True(PhotonNetwork.isMasterClient);
            Assert.True(EngineLoop.RunUntil(() => PhotonNetwork.room.PlayerCount == 2));
            MatchStarts("MultiPlayerGame", 1000);

            // The player's ship dies ahead of an opponent who never moves on, so the game's 45 s countdown ends the
            // match with the win, its PvP points and history requests.
            Player ship = UnityEngine.Object.FindObjectOfType<Player>();
            // Hits repeat every frame until the ship dies.
            Assert.True(EngineLoop.RunUntil(() => { ship.TakeHit(); return ship.isDie; }));
            // Up to 50 s of frames covers the 45 s countdown.
            Assert.True(EngineLoop.RunUntil(() => GameManager.state == GameManager.State.WinMulti, 50 * 60));
            // Both history requests must reach the server before the test ends.
            Assert.True(EngineLoop.RunUntil(() => Array.Exists(server.Served, s => s.EndsWith("StorePvPUserHistoryRequest"))
                && Array.IndexOf(server.Served, "/api1/as/pack StorePvPHistoryRequest") >= 0));
        }

        static void TapTwoVersusTwoGold()
        {
            // Level 8 and 70,000 combat power; the gold button is tapped with whatever gold the
            // caller has given.
            OpenPvPHome(8);
            ItemManager.combatPower = 70000;
            UIQickPlay2vs2 popup = SingletonPopup<UIQickPlay2vs2>.Instance;
            popup.Show();
            Frames(1);
            popup.btnGold20000.onClick.Invoke();
        }

        // The matchmade players publish their player data on joining, so the room reckons the match's PvP points
        // against them; the game's 5-minute match clock gives the win to the player's team, ahead on waves, and the win
        // dialog (MultiDialogWinLose) shows the player's wave and counts the PvP play.
        [Fact]
        public void TwoVersusTwoQuickPlayFillsTheTeamRoomStartsTheTeamMatchAndItsClockWinsItsPvPPoints()
        {
            Singleton<GoldInapp>.Instance.UpdateGold(20000, CollectGold.Campaign);
            TapTwoVersusTwoGold();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "RoomPvPTeam"));
            // All four seats must fill.
            Assert.True(EngineLoop.RunUntil(() => PhotonNetwork.room != null && PhotonNetwork.room.PlayerCount == 4));
            MatchStarts("4PlayerTeamGame", 20000);

            // 5 minutes at 60 frames a second, for the match clock to run out.
            Assert.True(EngineLoop.RunUntil(() => GameManager.state == GameManager.State.Win4Pvp, 5 * 60 * 60));
            // PvP points arrive after the win, within five more seconds.
            Assert.True(EngineLoop.RunUntil(() => DecodeData.Get(GAMESTATE.PVP_POINT, 0) > 0, 5 * 60));
            Assert.True(EngineLoop.RunUntil(() => PlayerPrefs.GetInt("timesPlayPVP") == 1));
            MultiDialogWinLose result = UIGameplay.instance.dialogWin.GetComponent<MultiDialogWinLose>();
            Assert.Equal(SingletonGame<LevelManager>.Instance.GetWave().ToString(), result.wave.text);
        }

        [Fact]
        public void TwoVersusTwoGoldQuickPlayWithoutTheGoldIsRefused()
        {
            TapTwoVersusTwoGold();
            // Without 20,000 gold the tap shows the refusal, stays on the PvP home and creates no
            // room.
            Assert.Equal("You not enough gold.", SingletonPopup<DialogConfirm>.Instance.textContent.text);
            Frames(60);
            Assert.Equal("EndLessChose", ActiveScene);
            Assert.Null(PhotonNetwork.room);
        }

        [Fact]
        public void PlayWithMeFromChatIsRefusedBelowLevelFiveAndAtLevelFiveRaisesTheChallengeAndOpensItsRoom()
        {
            Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.Campaign);
            ComeHome();
            ChatPanelManager panel = ChatPanelManager.Instance;
            panel.showButton.onClick.Invoke();
            // The first public channel is used; the wait covers its info arriving.
            UIChatChannel world = UnityEngine.Object.FindObjectOfType<UIChannelManager>().publicChannels[0];
            Assert.True(EngineLoop.RunUntil(() => world.channelInfo != null));

            world.pwmButton.onClick.Invoke();
            Frames(1);
            SingletonPopup<PWMModePopup>.Instance.button1k.onClick.Invoke();
            DialogConfirm dialog = SingletonPopup<DialogConfirm>.Instance;
            // At the starting level the challenge is refused in the game: the popups close and no
            // privilege request is sent.
            Assert.Equal("Pass 4 lv campaign first.", dialog.textContent.text);
            dialog.OnClickOk();
            Assert.Empty(PopupManager.Instance.popupStacks);
            Assert.DoesNotContain("/api1/as/pack ValidatePvPPrivilegeRequest", server.Served);

            // At level 5 the same tap sends the privilege check, saves a challenge with a 1,000
            // bet and opens the room.
            DecodeData.Set(GAMESTATE.LEVEL, 5);
            world.pwmButton.onClick.Invoke();
            Frames(1);
            SingletonPopup<PWMModePopup>.Instance.button1k.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ItemManager.pwmData != null && ItemManager.pwmData.bet == 1000));
            Assert.Contains("/api1/as/pack ValidatePvPPrivilegeRequest", server.Served);
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "RoomPVP2"));
        }
    }
}
