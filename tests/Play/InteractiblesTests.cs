using UnityEngine;
using Xunit;

namespace Game.Tests.Play
{
    public class InteractiblesTests : EngineTest
    {
        [Fact]
        public void SpinTurnsItsTransformEachFrameAfterTheStartDelay()
        {
            var spin = Attach<MGSpin>();
            spin.speed = 90f;
            spin.startDelay = 0.5f;
            spin.enabled = false;
            spin.enabled = true;
            Frames(30);
            Assert.Equal(0f, spin.transform.eulerAngles.z, 3);
            Frames(60);
            Assert.InRange(spin.transform.eulerAngles.z, 85f, 95f);
        }
    }
}
