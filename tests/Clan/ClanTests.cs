/*
 * Calls CreatClan directly, with no scenes, from the DungRequestBehaviour singleton's object, and
 * checks its callbacks, the served request and the charge. Creating a clan with a VIP avatar takes
 * 100000 gold and 20 crystals, leaving 50000 and 10 of the 150000 and 30 that the constructor
 * grants. A status the server returns is reported as its text, and nothing is charged.
 */
using Clan;
using UnityEngine;
using Xunit;

namespace Game.Tests.Clan
{
    public class ClanTests : ServerTest
    {
        public ClanTests()
        {
            Singleton<GoldInapp>.Instance.UpdateGold(150000, CollectGold.Campaign);
            Singleton<GoldInapp>.Instance.UpdateCrystal(30, CollectCrystal.Achievement);
        }

        /// <summary>
        /// The RunUntil result is not asserted here. A null ok then fails the caller's own
        /// assertion.
        /// </summary>
        static (bool? ok, string error) CreateClan(int avatarVip)
        {
            bool? ok = null;
            string error = null;
            var creator = Singleton<DungRequestBehaviour>.Instance.gameObject.AddComponent<CreatClan>();
            // ok is set on failure too (false, as the second test shows), so waiting on ok alone
            // covers both outcomes, and error is read afterwards.
            creator.Request(new ClanInfo { name = "Stars", avatarVip = avatarVip }, r => ok = r, e => error = e);
            EngineLoop.RunUntil(() => ok != null);
            return (ok, error);
        }

        [Fact]
        public void CreatingAVipAvatarClanSucceedsAndCostsGoldAndTwentyCrystals()
        {
            var (ok, error) = CreateClan(1);
            Assert.True(ok);
            Assert.Null(error);
            Assert.Contains("/api1/mihawk/pack CreateClanRequest", server.Served);
            Assert.True(Balance(50000, 10));
        }

        [Fact]
        public void AServerClanStatusIsReportedAsItsTextAndNothingIsCharged()
        {
            // The scripted server answers CLAN_EXISTED, and the game turns that status into its
            // message.
            using (Answer(new CreateClanResponse { status = (int)ClanStt.CLAN_EXISTED }))
            {
                var (ok, error) = CreateClan(0);
                Assert.False(ok);
                Assert.Equal("This clan name already exists", error);
            }
            // The balance is checked after the block and is unchanged.
            Assert.True(Balance(150000, 30));
        }
    }
}
