/*
 * Drives the game's back-button handler from different screens and checks where each press leads.
 * Each test reaches Home with ComeHome, clears or answers what Home shows on arrival, then presses
 * back. Static game fields such as ItemManager and RoomManager values carry over between tests, so
 * tests reset those they depend on. Scene changes are awaited with EngineLoop.RunUntil, whose
 * result is asserted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Start
{
    public class BackButtonTests : ServerTest
    {
        [Fact]
        public void EachScreensBackButtonReturnsHome()
        {
            ItemManager.shipRecommend = ItemManager.shipTryNow = ItemManager.skinTryNow = 0; // as a new run of the program has them
            HomeController home = ComeHome(10);
            ABIPlugins.SingletonPopup<UIDailyGiftNew>.Instance.ClickGetDailyGift(0); // the day's gift, offered on arrival
            Assert.True(EngineLoop.RunUntil(() => UIRewardAll.instance.uiRewardResult.activeSelf));
            UIRewardAll.instance.ClickClaim();
            // Each entry pairs a scene with a selector rather than a button, because every return
            // reloads Home and the selector must read the current controller.
            var screens = new (string scene, Func<HomeController, Button> button)[]
            {
                ("ChoseLevel", h => h.btnSingleplayer), ("Upgrade", h => h.btnUpgrade), ("DailyTask", h => h.btnDailyTask),
                ("Card", h => h.btnCard), ("Vip", h => h.btnVip)
            };
            foreach (var screen in screens)
            {
                screen.button(home).onClick.Invoke();
                Assert.True(EngineLoop.RunUntil(() => ActiveScene == screen.scene));
                Frames(5);
                Singleton<EventBackButton>.Instance.HandlerClick();
                // Home is reassigned inside the wait since the reloaded scene has its own
                // HomeController, and the scene name in the message identifies which screen failed
                // to return.
                Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home" && (home = UnityEngine.Object.FindObjectOfType<HomeController>()) != null), screen.scene);
                Frames(2);
            }
        }
   
        // Back at Home asks whether to quit; back again closes the question without quitting.
        [Fact]
        public void BackOnHomesQuitQuestionClosesItWithoutQuitting()
        {
            ComeHome(10);
            Frames(60);
            while (ABIPlugins.PopupManager.Instance.SequenceHidePopup()) { } // the popups offered on arrival
            Singleton<EventBackButton>.Instance.HandlerClick();
            // The first press on Home with nothing open raises the quit question.
            Assert.Equal("Quit game", Dialog);
            Singleton<EventBackButton>.Instance.HandlerClick();
            // Quitting is checked before the dialog, so a closed dialog cannot pass while a quit
            // was requested.
            Assert.False(EngineLoop.QuitRequested);
            Assert.Null(Dialog);
        }

        // The waiting room's back button leaves the room for the PvP home.
        [Fact]
        public void TheWaitingRoomsBackButtonLeavesTheRoomForThePvPHome()
        {
            RoomManager.isCanLeaveRoom = true; // as a new run of the program has it
            ComeHome(10).btnMultiplayer.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "EndLessChose"));
            // Two players, matching the two-player config created below.
            ItemManager.maxPlayer = 2;
            PvPGameFlowHandler flow = TSingleton<PvPGameFlowHandler>.Instance;
            flow.SetPhotoEventCallback(PVPMode.PVPSingle);
            PvPGameConfig config = PvPGameConfig.CreateGameConfig(2, 1000, BetType.Gold, "123456", PVPType.PvP1vs1Chat);
            config.roomFilters = UIQuickPlay1vs1.GetCreateRoomFilter();
            flow.CreateRoomWithCode(config);
            // Waits for the room as well as the scene, so back acts on a joined room.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "RoomPVP2" && PhotonNetwork.room != null));
            Frames(5);

            Singleton<EventBackButton>.Instance.HandlerClick();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "EndLessChose"));
            // A null room shows that back actually left the room, not only the scene.
            Assert.Null(PhotonNetwork.room);
            // Ends the Photon connection still open after leaving the room.
            PhotonNetwork.Disconnect();
        }
    }
}
