/*
 * Exercises the game's request layer against the base class's test server. A profile request must
 * cross HTTP and call back with the user. Analytics reports must reach their server. A 500 reply,
 * an empty body and an unreachable port must each fail the request, and only the first and last
 * log "Error While Sending". The ServerTest pref picks the test server's URL. Console output is
 * captured into log so tests can search what the game printed, and Dispose restores the console.
 */
using System;
using System.IO;
using System.Linq;
using BraroTo;
using BraroTo.Message.Impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Net
{
    public class RequestTests : ServerTest
    {
        readonly StringWriter log = new StringWriter();
        readonly TextWriter console = Console.Out;

        public RequestTests()
        {
            Console.SetOut(log);
        }

        public override void Dispose()
        {
            Console.SetOut(console);
            base.Dispose();
        }

        static (GetUserScoreResponse user, bool failed) RequestProfile(string id)
        {
            GetUserScoreResponse user = null;
            bool failed = false;
            // The first callback takes the user and the second reports success, so failed is set
            // only on a false.
            DungRequestBehaviour.mProfileBehaviour.RequestData(id, r => user = r, ok => failed = !ok);
            // The wait's result is not asserted; callers check user and failed themselves.
            EngineLoop.RunUntil(() => user != null || failed);
            return (user, failed);
        }

        [Fact]
        public void ProfileRequestCrossesHttpAndCallsBackWithTheUser()
        {
            var (user, failed) = RequestProfile("fb-42");
            Assert.False(failed);
            Assert.Equal(0, user.status);
            Assert.NotNull(user.user);
            Assert.Contains("/api1/as/pack GetUserScoreRequest", server.Served);
        }

        [Fact]
        public void AnalyticsFirstOpenAndSessionStartReachTheAnalyticsServer()
        {
            var analytics = TSingleton<ABIAnalyticManager>.Instance;
            Frames(1);
            analytics.FirstOpenReport();
            analytics.SessionStart();
            // The test waits up to 1200 frames for both reports to be served.
            EngineLoop.RunUntil(() => server.Served.Length >= 2, 1200);
            Assert.Contains("/api1/robin/pack FirstOpenRequest", server.Served);
            Assert.Contains("/api1/robin/pack SessionStartRequest", server.Served);
        }

        [Fact]
        public void ServerErrorEmptyBodyAndUnreachableServerTakeTheCodesErrorPaths()
        {
            using (var failing = new ScriptedServer(500, new byte[0]))
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", failing.Url);
                // A 500 reply fails the request and is logged.
                Assert.True(RequestProfile("a").failed);
                Assert.Contains("Error While Sending", log.ToString());
            }
            using (var empty = new ScriptedServer(200, new byte[0]))
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", empty.Url);
                int errorsBefore = CountOf("Error While Sending");
                Assert.True(RequestProfile("b").failed);
                // An empty 200 body fails the request without logging a new error.
                Assert.Equal(errorsBefore, CountOf("Error While Sending"));
            }
            // Nothing listens on port 1, so the request fails and adds one logged error.
            Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
            int before = CountOf("Error While Sending");
            Assert.True(RequestProfile("c").failed);
            Assert.Equal(before + 1, CountOf("Error While Sending"));
        }

        [Fact]
        public void ServerTestSendsRequestsToTheTestServer()
        {
            PlayerPrefs.SetInt("ServerTest", 1);
            Assert.False(RequestProfile("fb-1").failed);
            // With the pref set, the request's logged URL is the test server's. Deleting the pref
            // brings back the regular server.
            Assert.Contains("Url=http://test-server.example/api1/as/pack", log.ToString());
            PlayerPrefs.DeleteKey("ServerTest");
            Assert.False(RequestProfile("fb-2").failed);
            Assert.Contains("Url=http://as1.game-server.example/api1/as/pack", log.ToString());
        }

        int CountOf(string text)
        {
            string all = log.ToString();
            // Counts the log lines that contain the text, so counts taken before and after a
            // request show how many lines it added.
            return all.Split('\n').Count(l => l.Contains(text));
        }
    }
}
