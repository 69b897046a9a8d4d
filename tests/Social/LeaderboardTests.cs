using ABIPlugins;
using BraroTo.Data;
using BraroTo.Message.Impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    public class LeaderboardTests : ServerTest
    {
        public override void Dispose()
        {
            GAMESTATE.Us = new User();
            base.Dispose();
        }

        // Home's leaderboard button reads the global and the country boards (the server's records), then the board's rows
        // hold their players and the player's rank shows.
        [Fact]
        public void TheLeaderboardButtonShowsTheServersGlobalAndCountryRows()
        {
            HomeController home = ComeHome();
            home.btnLeader.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "NewLeaderBoard"));
            Frames(2);
            ManagerLeaderBoard board = Object.FindObjectOfType<ManagerLeaderBoard>();
            Assert.Equal("Mira", board.ListGloabal[0].user.n);
            Assert.Equal("Tomas", board.ListGloabal[1].user.n);
            Assert.True(string.IsNullOrEmpty(board.ListGloabal[2].user.n));
            Assert.Equal("12", board.txtRank.text);

            board.ButtonFre();
            Assert.Equal("Mira", board.ListFre[0].user.n);
        }

        // Signing in reads the player's own profile (here answered with theirs: the server's records hold another
        // player's), which Home's avatar then shows.
        [Fact]
        public void HomesAvatarShowsThePlayersOwnProfileReadAtSignIn()
        {
            HomeController home = ComeHome(12);
            using (Answer(new GetUserScoreResponse { user = new UserScore { n = "Rosa", c = 12, h = 4, k = "me" }, rankGlobal = "7" }))
            {
                SingletonGame<FBManager>.Instance.OnLoginClick();
                Assert.True(EngineLoop.RunUntil(() => GAMESTATE.Us.n == "Rosa"));
            }
            home.btnAvatar.onClick.Invoke();
            var profile = SingletonPopup<UIFriendLeaderboard>.Instance;
            Assert.True(profile.gameObject.activeSelf);
            Assert.Equal("Rosa", profile.txtName.text);
            Assert.Equal("Lv <color=Yellow>12</color>", profile.txtLevel.text);
            Assert.True(profile.listSpaceshipObject[4].activeSelf);
        }
    }
}
