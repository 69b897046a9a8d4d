using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Boss
{
    public class BossTests : ServerTest
    {
        // From Home on to BossCampaign, whose boss wave comes on as its prefab holds it.
        static MGBossController Boss()
        {
            // ComeHome sets the player's level to 4 before Home loads.
            ComeHome(4);
            SceneManager.LoadScene("BossCampaign");
            MGBossController boss = null;
            // The boss is picked out by the name Boss among all MGBossController objects. Frames
            // run until one exists, and the assignment inside the predicate keeps it.
            Assert.True(EngineLoop.RunUntil(() => (boss = Object.FindObjectsOfType<MGBossController>().FirstOrDefault(b => b.name == "Boss")) != null));
            Frames(1);
            return boss;
        }

        [Fact]
        public void TheShieldHoldsUntilBothGeneratorsFallWhichBringsOnTheCoreWhoseGunFiresPooledBullets()
        {
            MGBossController boss = Boss();
            // phase0Objs holds the two generators and phase1Objs holds the core.
            MGBaseModule left = boss.phase0Objs[0], right = boss.phase0Objs[1], core = boss.phase1Objs[0];
            // downs counts onShieldDown, so the test can show that the shield falls exactly once,
            // at the second generator and not the first.
            int downs = 0;
            boss.onShieldDown.AddListener(() => downs++);
            boss.EngageShield(true);
            Assert.True(boss.shield.col.enabled);

            // Fifty damage kills a generator. With one still alive, the shield stays engaged and
            // the phase stays 0.
            left.TakeDame(50);
            Assert.True(left.isDead);
            Assert.True(boss.shield.isEngaged);
            Assert.Equal(0, boss.currentPhase);
            // Firing the phase-1 group while still in phase 0 must leave no bullet in the scene,
            // even after a frame.
            boss.animEvent.OnFireGroup("P1_Burst");
            Frames(1);
            Assert.Empty(Object.FindObjectsOfType<UbhBullet>());

            // The second fall drops the shield once and disables its collider. It moves to phase
            // 1, switches the core on and hides the dead generator's health bar.
            right.TakeDame(50);
            Assert.Equal(1, downs);
            Assert.False(boss.shield.col.enabled);
            Assert.Equal(1, boss.currentPhase);
            Assert.True(core.gameObject.activeSelf);
            Assert.False(left.healthBar.gameObject.activeSelf);
            // The same fire group now leaves six bullets after one frame.
            boss.animEvent.OnFireGroup("P1_Burst");
            Frames(1);
            Assert.Equal(6, Object.FindObjectsOfType<UbhBullet>().Length);
        }

        [Fact]
        public void TheCriticalCoresDeathKillsTheWholeBossAndItsWave()
        {
            MGBossController boss = Boss();
            // The wave is the boss's parent object, kept so that its destruction can be checked
            // afterwards.
            GameObject wave = boss.transform.parent.gameObject;
            // Killing both generators first brings on phase 1, as the first test shows, so the
            // core is active when it is hit.
            foreach (MGBaseModule generator in boss.phase0Objs) generator.TakeDame(50);
            MGBaseModule core = boss.phase1Objs[0];
            core.TakeDame(500);
            Assert.True(core.isDead);
            // The boss leaves aliveEnemies at once. The wave is only checked after two frames, and
            // the == null compare is true for a destroyed Unity object.
            Assert.DoesNotContain(boss, GameManager.aliveEnemies);
            Frames(2);
            Assert.True(wave == null);
        }
    }
}
