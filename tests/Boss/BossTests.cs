using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Boss
{
    public class BossTests : EngineTest
    {
        static MGBaseModule Module(GameObject boss, string name, float hp, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.SetParent(boss.transform, false);
            go.SetActive(active);
            var module = go.AddComponent<MGBaseModule>();
            module.boss = true;
            module.hp = hp;
            module.healthBar = new GameObject(name + "Bar").AddComponent<MGProgressBar>();
            module.healthBar.imgFill = module.healthBar.gameObject.AddComponent<UnityEngine.UI.Image>();
            module.hitBox = go.AddComponent<BoxCollider2D>();
            return module;
        }

        // A two-phase boss as its prefab holds it: the controller, its animator, mover and animation-event relay.
        static MGBossController Boss(MGBaseModule[] phase0, MGBaseModule[] phase1, params UbhShotCtrl[] shotGroups)
        {
            GameObject root = phase0[0].transform.parent.gameObject;
            var boss = root.AddComponent<MGBossController>();
            boss.boss = true;
            boss.anim = root.AddComponent<Animator>();
            root.AddComponent<MGBossMove>();
            root.AddComponent<MGAnimEvent>().shotCtrls = shotGroups;
            boss.phase0Objs = phase0;
            boss.phase1Objs = phase1;
            boss.childModules = phase0.Concat(phase1).ToArray();
            boss.phaseShots = new[] { 1, 2 };
            foreach (MGBaseModule module in boss.childModules) module.parentBossController = boss;
            root.SetActive(true);
            Frames(1);
            return boss;
        }

        static GameObject NewRoot()
        {
            var root = new GameObject("Boss");
            root.SetActive(false);
            return root;
        }

        [Fact]
        public void DestroyingEveryPhaseZeroModuleBringsOnPhaseOneWhoseGunFiresPooledBullets()
        {
            GameManager.state = GameManager.State.Playing;
            GameObject root = NewRoot();
            MGBaseModule arm = Module(root, "Arm", 50f), wing = Module(root, "Wing", 50f), core = Module(root, "Core", 200f, false);
            var gun = new GameObject("Burst");
            gun.transform.SetParent(core.transform, false);
            var shot = gun.AddComponent<UbhCircleShot>();
            shot._BulletNum = 6;
            shot._BulletPrefab = new GameObject("Bullet");
            var ctrl = new GameObject("P1_Burst").AddComponent<UbhShotCtrl>();
            ctrl.transform.SetParent(core.transform, false);
            ctrl._Loop = false;
            ctrl._ShotList.Add(new UbhShotCtrl.ShotInfo { _ShotObj = shot });
            MGBossController boss = Boss(new[] { arm, wing }, new[] { core }, ctrl);

            arm.TakeDame(60);
            Assert.True(arm.isDead);
            Assert.Equal(0, boss.currentPhase);
            boss.animEvent.OnFireGroup("P1_Burst");
            Frames(1);
            Assert.Empty(Object.FindObjectsOfType<UbhBullet>());

            wing.TakeDame(60);
            Assert.Equal(1, boss.currentPhase);
            Assert.True(core.gameObject.activeSelf);
            Assert.False(arm.healthBar.gameObject.activeSelf);
            boss.SwitchShotType();
            Assert.Equal("P1_S1", boss.currentClipName);
            boss.animEvent.OnFireGroup("P1_Burst");
            Frames(1);
            Assert.Equal(6, Object.FindObjectsOfType<UbhBullet>().Length);
        }
    
        [Fact]
        public void CoreFallingBelowItsThresholdSwitchesPhaseAndItsDeathKillsTheWholeBoss()
        {
            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);
            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Level"));
            SceneManager.LoadScene("BossCampaign");
            Assert.True(EngineLoop.RunUntil(() => GameManager.Instance != null && GameManager.Instance.bossCampaign));
            GameObject root = NewRoot();
            MGBaseModule arm = Module(root, "Arm", 100f), core = Module(root, "Core", 200f);
            core.percToChangePhase = 0.5f;
            core.isCritical = true;
            var shot = new GameObject("Gun").AddComponent<UbhCircleShot>();
            shot.transform.SetParent(arm.transform, false);
            MGBossController boss = Boss(new[] { arm }, new[] { core });
            Assert.Equal(300f, boss.hp);

            core.TakeDame(90);
            Assert.Equal(0, boss.currentPhase);
            core.TakeDame(20);
            Assert.Equal(1, boss.currentPhase);
            Assert.Equal(190f, boss.hp);
            Assert.False(arm.isDead);

            core.TakeDame(500);
            Assert.True(core.isDead);
            Assert.False(shot.enabled);
            Assert.DoesNotContain(boss, GameManager.aliveEnemies);
            Frames(2);
            Assert.True(root == null);
        }
    
        [Fact]
        public void ShieldHoldsUntilEveryGeneratorIncludingALateBarrierIsDestroyed()
        {
            GameObject root = NewRoot();
            MGBaseModule body = Module(root, "Body", 300f), gen = Module(root, "Gen", 40f), barrier = Module(root, "Barrier", 40f, false);
            gen.isShieldGen = barrier.isShieldGen = true;
            barrier.maxHp = 40f;
            barrier.healthBar.gameObject.SetActive(false);
            barrier.gameObject.AddComponent<MGSetHealthOnEnable>().targetHealthPerc = 0.5f;
            MGBossController boss = Boss(new[] { body, gen, barrier }, new MGBaseModule[0]);
            boss.shield = new GameObject("Shield").AddComponent<MGShield>();
            boss.shield.col = boss.shield.gameObject.AddComponent<CircleCollider2D>();
            int downs = 0;
            boss.onShieldDown.AddListener(() => downs++);
            boss.EngageShield(true);
            Assert.True(boss.shield.col.enabled);

            gen.TakeDame(50);
            Assert.True(gen.isDead);
            Assert.True(boss.shield.isEngaged);

            barrier.gameObject.SetActive(true);
            Assert.Equal(20f, barrier.hp);
            Assert.True(barrier.healthBar.gameObject.activeSelf);
            Assert.Equal(0.5f, barrier.healthBar.imgFill.fillAmount);
            barrier.TakeDame(25);
            Assert.Equal(1, downs);
            Assert.False(boss.shield.isEngaged);
            Assert.False(boss.shield.col.enabled);
        }
    }
}
