/*
 * Checks that each home-screen button opens only its own scene. A hook on the engine log collects
 * exception messages for the whole test, and the test fails if any were logged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Start
{
    public class SceneLayoutTests : ServerTest
    {
        readonly List<string> exceptions = new List<string>();

        public SceneLayoutTests()
        {
            Application.logMessageReceived += Collect;
        }

        public override void Dispose()
        {
            // Unhooking before base disposal keeps later tests' log messages out of this
            // instance's list.
            Application.logMessageReceived -= Collect;
            base.Dispose();
        }

        void Collect(string message, string stackTrace, LogType type)
        {
            if (type == LogType.Exception) exceptions.Add(message);
        }

        [Fact]
        public void EachHomeButtonRunsOnlyItsOwnHandler()
        {
            ComeHome(10).btnVip.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Vip"));
            // Waiting a few more frames and rechecking the scene catches a second handler that
            // would switch away after the first one ran.
            Frames(5);
            Assert.Equal("Vip", ActiveScene);
            Assert.Equal("VIP 0", Object.FindObjectOfType<VipController>().txtVipNumber.text);

            ComeHome(10).btnCard.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Card"));
            Frames(5);
            Assert.Equal("Card", ActiveScene);
            Assert.Empty(exceptions);
        }
    }
}
