/*
 * Runs a CountDownClock through the engine's frame loop. The first tick comes as soon as the
 * countdown starts, then one more each second down to 00:00:00, and the time-out fires once. A new
 * countdown restarts the clock, and StopCount stops any further tick, even over 120 frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests.Events
{
    public class EventTests : EngineTest
    {
        [Fact]
        public void CountDownClockTicksEachSecondThroughTheFrameLoopThenTimesOutOnce()
        {
            var ticks = new List<string>();
            int timeOuts = 0;
            CountDownClock clock = CountDownClock.CreateClockInstance(false);
            clock.StartCountdown(0, 0, 2, t => ticks.Add(t), () => timeOuts++);
            Assert.Equal(new[] { "00:00:02" }, ticks);

            Assert.True(EngineLoop.RunUntil(() => timeOuts > 0, 200));
            Frames(30);
            Assert.Equal(new[] { "00:00:02", "00:00:01", "00:00:00" }, ticks);
            Assert.Equal(1, timeOuts);

            clock.StartCountdown(1, 0, 0, t => ticks.Add(t), () => timeOuts++);
            Assert.Equal("01:00:00", ticks[3]);
            clock.StopCount();
            Frames(120);
            Assert.Equal(4, ticks.Count);
        }
    }
}
