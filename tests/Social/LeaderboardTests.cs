using ABIPlugins;
using BraroTo.Data;
using BraroTo.Message.Impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    public class LeaderboardTests : ServerTest
    {
        /// <summary>
        /// The profile test signs in as "Rosa", so the player is replaced with a new one here to
        /// keep that profile out of later tests.
        /// </summary>
        public override void Dispose()
        {
            GAMESTATE.Us = new User();
            base.Dispose();
        }

        // Home's leaderboard button reads the global and the country boards (the server's records), then the board shows
        // their players' rows (the others stay hidden) and the player's rank.
        [Fact]
        public void TheLeaderboardButtonShowsTheServersGlobalAndCountryRows()
        {
            HomeController home = ComeHome();
            home.btnLeader.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "NewLeaderBoard"));
            // The scene runs two more frames before its rows are read.
            Frames(2);
            ManagerLeaderBoard board = Object.FindObjectOfType<ManagerLeaderBoard>();
            Assert.Equal("Mira", board.ListGloabal[0].txtName.text);
            Assert.Equal("Tomas", board.ListGloabal[1].txtName.text);
            // The third row exists but stays hidden. The server's records hold only the two
            // players above.
            Assert.False(board.ListGloabal[2].gameObject.activeSelf);
            Assert.Equal("12", board.txtRank.text);

            // This switches to the country board. Its first row is the same player as the global
            // board's.
            board.ButtonFre();
            Assert.Equal("Mira", board.ListFre[0].txtName.text);
        }

        // Signing in reads the player's own profile (here answered with theirs: the server's records hold another
        // player's), which Home's avatar then shows.
        [Fact]
        public void HomesAvatarShowsThePlayersOwnProfileReadAtSignIn()
        {
            HomeController home = ComeHome(12);
            // The answer only holds while this block lasts. Once it ends, requests get the
            // server's records again.
            using (Answer(new GetUserScoreResponse { user = new UserScore { n = "Rosa", c = 12, h = 4, k = "me" }, rankGlobal = "7" }))
            {
                SingletonGame<FBManager>.Instance.OnLoginClick();
                Assert.True(EngineLoop.RunUntil(() => GAMESTATE.Us.n == "Rosa"));
            }
            home.btnAvatar.onClick.Invoke();
            var profile = SingletonPopup<UIFriendLeaderboard>.Instance;
            Assert.True(profile.gameObject.activeSelf);
            Assert.Equal("Rosa", profile.txtName.text);
            // The level text holds rich-text colour tags, so the expected string includes the
            // markup.
            Assert.Equal("Lv <color=Yellow>12</color>", profile.txtLevel.text);
            Assert.True(profile.listSpaceshipObject[4].activeSelf);
        }
    }
}
