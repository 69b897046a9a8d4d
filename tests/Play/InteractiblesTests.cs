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

        [Fact]
        public void TweenPositionMovesToItsTargetAndPingPongsBack()
        {
            var tween = Attach<MGTweenPosition>();
            tween.to = new Vector3(4f, 2f, 0f);
            tween.duration = 1f;
            tween.PlayForward();
            Frames(65);
            Assert.Equal(4f, tween.transform.localPosition.x, 2);
            Assert.Equal(2f, tween.transform.localPosition.y, 2);

            tween.isPingPong = true;
            tween.PlayForward();
            Frames(30);
            Assert.InRange(tween.transform.localPosition.x, 1f, 3f);
            Frames(100);
            Assert.Equal(0f, tween.transform.localPosition.x, 2);
        }

        [Fact]
        public void RecoilPushesTheContainerAndRecoversOverFrames()
        {
            var unit = new GameObject("ship");
            var gun = new GameObject("gun");
            gun.transform.SetParent(unit.transform, false);
            var shot = gun.AddComponent<UbhLinearShot>();
            var recoil = unit.AddComponent<MGRecoilController>();
            Assert.Same(recoil, shot.recoilCtrl);

            recoil.recoilRecoverSpeed = 5f;
            recoil.Recoil(Vector3.down);
            Frames(1);
            Assert.Equal(-1f, unit.transform.localPosition.y, 3);
            Frames(60);
            Assert.InRange(unit.transform.localPosition.y, -0.05f, 0f);
        }
    }
}
