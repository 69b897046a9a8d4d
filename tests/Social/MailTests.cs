using System;
using System.IO;
using Game.Tests.Net;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Social
{
    public class MailTests : EngineTest
    {
        readonly GameServerStandIn server = new GameServerStandIn();

        public MailTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Start());
        }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
            server.Dispose();
            base.Dispose();
        }

        static MailHome OpenMailHome()
        {
            var home = Attach<MailHome>();
            home.btnOpenMail = new GameObject("open").AddComponent<Button>();
            home.countMailUnRead = new GameObject("count").AddComponent<Text>();
            home.ojNoti = new GameObject("badge");
            return home;
        }

        [Fact]
        public void ASentMailReachesTheServerAndTheSenderIsToldItWorked()
        {
            bool? sent = null;
            string error = null;
            var mail = new Inbox("me-1", "Ace", "friend-2", "Hi", "Want to team up?");
            DungRequestBehaviour.mSendInbox.Request(mail, ok => sent = ok, e => error = e);
            EngineLoop.RunUntil(() => sent != null || error != null);
            Assert.True(sent);
            Assert.Null(error);
            Assert.Contains("/api1/mihawk/pack SendInboxRequest", server.Served);
        }

        [Fact]
        public void TheUnreadBadgeIsHiddenWithNothingUnreadAndShows99PlusAboveNinetyNine()
        {
            MailHome home = OpenMailHome();
            Assert.True(EngineLoop.RunUntil(() => !home.ojNoti.activeSelf));
            Assert.Contains("/api1/mihawk/pack CountUnreadInboxRequest", server.Served);

            var body = new MemoryStream();
            GameDevWare.Serialization.MsgPack.Serialize(new CountUnreadInboxResponse { unreadInbox = 80, unreadGlobal = 25 }, body,
                GameDevWare.Serialization.SerializationOptions.SuppressTypeInformation);
            using (var busy = new ScriptedServer(200, body.ToArray()))
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", busy.Url);
                MailHome other = OpenMailHome();
                other.ojNoti.SetActive(false);
                Assert.True(EngineLoop.RunUntil(() => other.ojNoti.activeSelf));
                Assert.Equal("99+", other.countMailUnRead.text);
            }
        }
    }
}
