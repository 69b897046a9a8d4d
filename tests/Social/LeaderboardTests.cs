using ABIPlugins;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    public class LeaderboardTests : ServerTest
    {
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
    }
}
