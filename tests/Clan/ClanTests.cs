using System;
using System.IO;
using Clan;
using Game.Tests.Net;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests.Clan
{
    public class ClanTests : EngineTest
    {
        readonly GameServerStandIn server = new GameServerStandIn();

        public ClanTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Start());
            Singleton<GoldInapp>.Instance.UpdateGold(150000, CollectGold.Campaign);
            Singleton<GoldInapp>.Instance.UpdateCrystal(30, CollectCrystal.Achievement);
        }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
            server.Dispose();
            base.Dispose();
        }

        static (bool? ok, string error) CreateClan(int avatarVip)
        {
            bool? ok = null;
            string error = null;
            var creator = Singleton<DungRequestBehaviour>.Instance.gameObject.AddComponent<CreatClan>();
            creator.Request(new ClanInfo { name = "Stars", avatarVip = avatarVip }, r => ok = r, e => error = e);
            EngineLoop.RunUntil(() => ok != null);
            return (ok, error);
        }

        static bool Balance(int gold, int crystal)
        {
            GoldInapp wallet = Singleton<GoldInapp>.Instance;
            return wallet.CheckGold(gold) && !wallet.CheckGold(gold + 1) && wallet.CheckCrystal(crystal) && !wallet.CheckCrystal(crystal + 1);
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
            var body = new MemoryStream();
            GameDevWare.Serialization.MsgPack.Serialize(new CreateClanResponse { status = (int)ClanStt.CLAN_EXISTED }, body,
                GameDevWare.Serialization.SerializationOptions.SuppressTypeInformation);
            using (var refusing = new ScriptedServer(200, body.ToArray()))
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", refusing.Url);
                var (ok, error) = CreateClan(0);
                Assert.False(ok);
                Assert.Equal("This clan name already exists", error);
            }
            Assert.True(Balance(150000, 30));
        }
    }
}
