/*
 * Drives combat rules in a running game scene. Play boots from the first scene through Level into
 * the requested scene. Each test then fakes contacts by sending OnTriggerEnter2D with tagged
 * BoxCollider2D objects instead of waiting for physics. Tagged, PlayerBullet and PickUp build
 * those contacts. Every test calls Play first, because its assertions read UIGameplay.instance,
 * Player.Instance and GameManager state that Play waits to be non-null.
 */
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Play
{
    public class CombatTests : ServerTest
    {
        // From the game's start (language, sound and managers), which opens the first level, on to the asked scene.
        static void Play(string scene)
        {
            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);
            // Every start passes through Level first, so the wait is for that name. RunUntil's
            // result is asserted, so a stalled load fails here rather than in a later assertion.
            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Level"));
            // When Level itself was asked for, it is already active and is not loaded a second
            // time.
            if (scene != "Level") SceneManager.LoadScene(scene);
            Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == scene && UIGameplay.instance != null && Player.Instance != null));
            Frames(2);
        }

        static Collider2D Tagged(string tag)
        {
            // Name and tag are the same string. The tests pass the collider as the trigger
            // argument, so only its tag and added components matter to the receiver.
            var go = new GameObject(tag) { tag = tag };
            return go.AddComponent<BoxCollider2D>();
        }

        static Collider2D PlayerBullet(float damage)
        {
            Collider2D bullet = Tagged("bull");
            // Tagged bull and given a BulletController whose third argument is the damage; the
            // tests below expect 20 to take 20 hp off.
            bullet.gameObject.AddComponent<BulletController>().setBullMini(-1, -1, damage, 10f);
            return bullet;
        }

        [Fact]
        public void PlayerBulletsWearAnEnemyDownThenItIsDespawnedCountedAndScored()
        {
            Play("EndLess");
            Assert.DoesNotContain(GameManager.Instance.clanBossController, GameManager.aliveEnemies); // a part this scene leaves empty
            var enemy = Attach<Enemy>("Enemy");
            // With 30 hp, two 20-damage bullets give the trace: the first leaves 10 and the enemy
            // alive, and the second ends at 0, not -10, and kills it.
            enemy.hp = 30f;
            enemy.pointForDie = 50;
            Frames(1);
            Score score = UIGameplay.instance.scoreController;
            // Baselines are read because the score and the static death count need not start at
            // zero.
            int points = score.score, deaths = ItemManager.enemyDeathCount;

            Collider2D first = PlayerBullet(20f);
            enemy.SendMessage("OnTriggerEnter2D", first);
            Assert.Equal(10f, enemy.hp);
            Assert.True(enemy.gameObject.activeSelf);
            // The bullet is expected to switch itself off on a hit.
            Assert.False(first.gameObject.activeSelf);
            Assert.Equal(points, score.score);

            enemy.SendMessage("OnTriggerEnter2D", PlayerBullet(20f));
            Assert.Equal(0f, enemy.hp);
            Assert.False(enemy.gameObject.activeSelf);
            Assert.DoesNotContain(enemy, GameManager.aliveEnemies);
            Assert.Equal(deaths + 1, ItemManager.enemyDeathCount);
            Assert.Equal(points + 50, score.score);
            // The label text is checked too, so it must update in the same call as the score.
            Assert.Equal((points + 50).ToString(), score.mesh.text);
        }

        // An enemy cleared from the screen while its shield is up comes back from the pool and takes the bullets.
        [Fact]
        public void AnEnemyReleasedWhileShieldedIsHitWhenThePoolSpawnsItAgain()
        {
            Play("EndLess");
            var enemy = PoolUtils.Spawn<Enemy>("EnemyNew", Vector3.zero);
            // Unlike the SetInfo call after the respawn, this one passes true and 0.5f. The wait
            // below relies on it turning enableDamage off.
            enemy.SetInfo(30, 0, 0, 50, 0, 0, false, false, false, 0, true, 0.5f, false, 0, 0);
            enemy.StartNew(0, 0);
            Assert.True(EngineLoop.RunUntil(() => !enemy.enableDamage));
            // A destroyall contact releases the enemy while damage is still disabled.
            enemy.SendMessage("OnTriggerEnter2D", Tagged("destroyall"));
            Assert.False(enemy.gameObject.activeSelf);

            // Same instance proves reuse from the pool, so a disabled-damage state carried over
            // would show in the hit below.
            Assert.Same(enemy, PoolUtils.Spawn<Enemy>("EnemyNew", Vector3.zero));
            enemy.SetInfo(30, 0, 0, 50, 0, 0, false, false, false, 0, false, 0, false, 0, 0);
            enemy.SendMessage("OnTriggerEnter2D", PlayerBullet(20f));
            // 30 - 20 = 10 proves the bullet landed.
            Assert.Equal(10f, enemy.hp);
        }

        // A teleporting enemy that went round its two points, cleared and spawned again, flies its path again.
        [Fact]
        public void ATeleEnemySpawnedAgainAfterGoingRoundItsPathFliesAgain()
        {
            Play("Level");
            var paths = new[] { new Vector3(-1, 2, 0), new Vector3(1, 2, 0) };
            // One lambda is reused so that the first and second flights start with identical
            // arguments, including the two path points.
            System.Action<EnemyFly> fly = enemy => enemy.StartFly(paths, false, false, 0, false, 0, false, 0, false, 0, false, 0, false, 0, 0, 0, false,
                false, 0, 0, 0, false, false, 0, 0, 0, 0, null, 0, false, 0, 0, null, 0, true, 0, 10f);
            var tele = PoolUtils.Spawn<EnemyFly>("EnemyGun", Vector3.zero);
            fly(tele);
            Frames(30);
            tele.SendMessage("OnTriggerEnter2D", Tagged("destroyall"));

            Assert.Same(tele, PoolUtils.Spawn<EnemyFly>("EnemyGun", Vector3.zero));
            // Passes only if Failures reports nothing during the second flight.
            Assert.Empty(Failures(() => { fly(tele); Frames(30); }));
        }

        static void PickUp(int type, Collider2D by)
        {
            var bonus = Attach<BonusController>("Bonus");
            bonus.SetType(type);
            bonus.SendMessage("OnTriggerEnter2D", by);
        }

        [Fact]
        public void BonusesPickedUpByThePlayerRaiseThePowerChangeTheShipOrGiveSuperPower()
        {
            Play("Level");
            PlayerController ship = PlayerController.Instance;
            // other is always a ship type different from the current one: 3 when the type is
            // already 2, else 2.
            int level = ship.levelBull, other = ship.typeBull == 2 ? 3 : 2;
            Collider2D body = Tagged("Player");

            // A bonus touched by a bullet leaves the level unchanged; the Player tag is what
            // collects it.
            PickUp(10, Tagged("bull"));
            Assert.Equal(level, ship.levelBull);
            PickUp(10, body);
            Assert.Equal(level + 1, ship.levelBull);

            // Changing ship type keeps the level already raised.
            PickUp(other, body);
            Assert.Equal(other, ship.typeBull);
            Assert.Equal(other, Player.Instance.GetTypeShip());
            Assert.Equal(level + 1, ship.levelBull);

            // Type 11 turns super on and sets the level to maxLevelBull.
            PickUp(11, body);
            Assert.True(ship.super);
            Assert.Equal(ship.maxLevelBull, ship.levelBull);
        }
    }
}
