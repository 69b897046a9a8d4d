/*
 * Exercises room creation and joining by code through PvPGameFlowHandler, against Photon without
 * the test server. Flow registers the scenes and sets the 1v1 event callback. EnterWaitingRoom
 * loads the waiting-room scene directly, since its RoomManager reports the load to the flow.
 * Failures are checked through the game's confirm dialog, the popup stack and the absence of a
 * room.
 */
using ABIPlugins;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Pvp
{
    public class RoomTests : EngineTest
    {
        public override void Dispose()
        {
            PhotonNetwork.Disconnect();
            base.Dispose();
        }

        static PvPGameFlowHandler Flow()
        {
            Scenes.Register();
            Localization.LocalizationManager words = Localization.LocalizationManager.Instance; // started by the first scene in the game
            PvPGameFlowHandler flow = TSingleton<PvPGameFlowHandler>.Instance;
            flow.SetPhotoEventCallback(PVPMode.PVPSingle);
            return flow;
        }

        // The waiting room's RoomManager tells the flow that the room scene is loaded.
        static void EnterWaitingRoom()
        {
            SceneManager.LoadScene("RoomPVP2");
            EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "RoomPVP2");
        }

        [Fact]
        public void ARoomCreatedByCodeHoldsThePlayerAndAnUnknownCodeFailsWithTheGamesDialog()
        {
            PvPGameFlowHandler flow = Flow();
            PvPGameConfig config = PvPGameConfig.CreateGameConfig(2, 1000, BetType.Gold, "123456", PVPType.PvP1vs1Chat);
            // Filters come from the create-room helper both for creating and for joining.
            config.roomFilters = UIQuickPlay1vs1.GetCreateRoomFilter();
            flow.CreateRoomWithCode(config);
            EnterWaitingRoom();
            Assert.True(EngineLoop.RunUntil(() => PhotonNetwork.room != null));
            Assert.True(PhotonNetwork.isMasterClient);

            bool left = false;
            // Leaving reports through a callback, and the test waits for it before joining.
            flow.LeaveRoom(() => left = true);
            Assert.True(EngineLoop.RunUntil(() => left));

            PvPGameConfig join = PvPGameConfig.CreateGameConfig(2, 1000, BetType.Gold, "999999");
            join.roomFilters = UIQuickPlay1vs1.GetCreateRoomFilter();
            flow.JoinRoomWithCode(join);
            EnterWaitingRoom();
            // An unknown code clears the password, leaves no room and puts the confirm dialog on
            // top of the popup stack.
            Assert.True(EngineLoop.RunUntil(() => join.password == ""));
            Assert.Same(SingletonPopup<DialogConfirm>.Instance, PopupManager.Instance.popupStacks.Peek());
            Assert.Null(PhotonNetwork.room);
        }

        [Fact]
        public void ACodeRoomThatAlreadyExistsOrAConnectionThatFailsWhileJoiningEndsWithTheGamesDialog()
        {
            PvPGameFlowHandler flow = Flow();
            PvPGameConfig config = PvPGameConfig.CreateGameConfig(2, 1000, BetType.Gold, "123456", PVPType.PvP1vs1Chat);
            config.roomFilters = UIQuickPlay1vs1.GetCreateRoomFilter();
            flow.CreateRoomWithCode(config);
            EnterWaitingRoom();
            Assert.True(EngineLoop.RunUntil(() => PhotonNetwork.room != null));
            bool left = false;
            flow.LeaveRoom(() => left = true);
            Assert.True(EngineLoop.RunUntil(() => left));
            string failed = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_join_room_failed);

            // Creating a room with the same code again fails with the join-failed message.
            flow.CreateRoomWithCode(config);
            EnterWaitingRoom();
            Assert.True(EngineLoop.RunUntil(() => Dialog == failed));
            SingletonPopup<DialogConfirm>.Instance.OnClickOk();

            // The load event is fired by hand because no scene is loaded, and the connect failure
            // is raised directly with the default cause.
            PhotonNetwork.Disconnect();
            Frames(2);
            flow.JoinRoomWithCode(PvPGameConfig.CreateGameConfig(2, 1000, BetType.Gold, "654321"));
            flow.FireGameEvent(PvPSyncDataCode.LoadRoomCompleted);
            PhotonNetwork.Disconnect();
            PvPSington<PvPPhotonEventHandler>.Instance.OnFailedToConnectToPhoton(default(DisconnectCause));
            // This path also ends with the join-failed dialog.
            Assert.True(EngineLoop.RunUntil(() => Dialog == failed));
        }
    }
}
