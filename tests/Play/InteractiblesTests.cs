/*
 * Checks the MG movement and spawning components frame by frame on GameObjects built inside each
 * test. Most tests set public fields, advance a fixed number of frames, then read the transform
 * back. The frame counts, together with the speeds and durations, therefore set the tolerances.
 * Where setup must come before activation, the object is created inactive and switched on only
 * after its fields are filled.
 */
using System.Linq;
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
            // The disable and enable toggle makes the component pass through enable again once
            // speed and delay are set.
            spin.enabled = false;
            spin.enabled = true;
            Frames(30);
            // At the 60 frames per second the ranges assume, 30 frames is the 0.5 s delay, so
            // there is no turn yet. The next 60 frames, about 1 s at speed 90, give about 90
            // degrees.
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
            // 65 frames is just over the 1 s duration, so the tween has arrived.
            Frames(65);
            Assert.Equal(4f, tween.transform.localPosition.x, 2);
            Assert.Equal(2f, tween.transform.localPosition.y, 2);

            tween.isPingPong = true;
            tween.PlayForward();
            // Half a second in, x lies between 1 and 3. 100 frames later the ping-pong has gone
            // out and back to x 0.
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
            // A controller on the parent is enough for the shot on the child to hold it.
            Assert.Same(recoil, shot.recoilCtrl);

            recoil.recoilRecoverSpeed = 5f;
            recoil.Recoil(Vector3.down);
            Frames(1);
            // The push shows at full size after one frame: a unit down vector puts y at -1.
            Assert.Equal(-1f, unit.transform.localPosition.y, 3);
            Frames(60);
            // At recover speed 5, 60 frames bring y back to within 0.05 of the origin.
            Assert.InRange(unit.transform.localPosition.y, -0.05f, 0f);
        }

        [Fact]
        public void TweenRotationTurnsToARandomPairWithoutRepeatingIt()
        {
            var go = new GameObject("turret");
            // Kept inactive while randomPairs are filled, so the first choice sees both pairs.
            go.SetActive(false);
            var tween = go.AddComponent<MGTweenRotation>();
            tween.randomPairs.Add(new MGRotationPair { from = Vector3.zero, to = new Vector3(0f, 0f, 90f) });
            tween.randomPairs.Add(new MGRotationPair { from = Vector3.zero, to = new Vector3(0f, 0f, 45f) });
            go.SetActive(true);
            Frames(70);
            float first = tween.transform.localEulerAngles.z;
            tween.Play();
            Frames(70);
            float second = tween.transform.localEulerAngles.z;
            Assert.Contains(Mathf.Round(first), new[] { 90f, 45f });
            // The two plays must pick 90 and 45 in some order, so the sum is 135 only if the
            // second pick differs from the first.
            Assert.Equal(135f, Mathf.Round(first) + Mathf.Round(second));
        }

        [Fact]
        public void SpawnerSpawnsShipsEveryGapUpToItsMaximum()
        {
            var prefab = new GameObject("ship");
            prefab.AddComponent<MGEnemy>().maxHp = 50;
            // The prefab stays inactive; maxHp 50 should reach each spawned ship's hp.
            prefab.SetActive(false);
            var go = new GameObject("spawner");
            go.SetActive(false);
            var spawner = go.AddComponent<MGSpawner>();
            spawner.prefabShip = prefab;
            spawner.maxShipCount = 2;
            spawner.gap = 1f;
            spawner.transform.position = new Vector3(2f, 3f, 0f);
            go.SetActive(true);
            // One ship exists after the first frame, placed at the spawner's position.
            Frames(1);
            Assert.Single(spawner.spawnedShips);
            MGEnemy ship = spawner.spawnedShips[0];
            Assert.Equal(new Vector3(2f, 3f, 0f), ship.transform.position);
            Assert.Equal(50f, ship.hp);
            Assert.Same(spawner, ship.parentSpawner);
            Frames(200);
            // 200 frames with a 1 s gap could spawn more ships, but maxShipCount holds the live
            // count at 2.
            Assert.Equal(2, spawner.GetAliveShipCount());
        }

        [Fact]
        public void RandomPlacerPutsObjectsOnDistinctCellsAwayFromThePlayer()
        {
            Attach<PlayerController>("player").transform.position = Vector3.zero;
            var placer = new MGRandomPlacer { objects = new System.Collections.Generic.List<Transform>() };
            for (int i = 0; i < 4; i++) placer.objects.Add(new GameObject("rock" + i).transform);
            placer.Place();
            // Four distinct recorded positions mean no two rocks share a cell.
            Assert.Equal(4, placer.positions.Values.Distinct().Count());
            foreach (Transform rock in placer.objects)
            {
                Assert.Equal(placer.positions[rock], (Vector2)rock.position);
                // The squared distance is compared directly with minDistanceToPlayer.
                Assert.True(((Vector2)rock.position).sqrMagnitude >= placer.minDistanceToPlayer);
            }
        }
    }
}
