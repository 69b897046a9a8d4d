using System.Collections.Generic;
using System.Linq;
using ABIPlugins;
using UnityEngine;
using Xunit;

namespace Game.Tests.Play
{
    public class CampaignTests : EngineTest
    {
        // The level and bullet prefabs are blank; a test gives them what the game's prefabs hold (the ship's bullet; in
        // each wave one enemy whose death takes its wave with it) and takes it back after.
        readonly List<Object> added = new List<Object>();

        public override void Dispose()
        {
            foreach (Object part in added) Object.DestroyImmediate(part);
            Resources.Load<GameObject>("BullPlayer").tag = "Untagged";
            ItemManager.isSpecialMode = false;
            base.Dispose();
        }

        void Prefabs(params string[] waves)
        {
            GameObject bull = Resources.Load<GameObject>("BullPlayer");
            bull.tag = "bull";
            added.Add(bull.AddComponent<BoxCollider2D>());
            added.Add(bull.AddComponent<BulletController>());
            foreach (string path in waves)
            {
                var enemy = new GameObject("Enemy");
                enemy.transform.SetParent(((GameObject)Resources.Load(path)).transform, false);
                enemy.AddComponent<Enemy>().boss = true;
                enemy.GetComponent<Enemy>().hp = 10f;
                added.Add(enemy);
            }
        }

        // A returning player at the given campaign level goes from the first scene to Home, then through Home's
        // single-player button to ChoseLevel.
        void ChoseLevel(int level)
        {
            ComeHome(level).btnSingleplayer.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ChoseLevel" && UIChooseLevel.instance != null));
            Frames(2);
        }

        // The level's button, the ship-and-items popup's Play, and the ship's entry into the level.
        static void Play(int level, int countMove = 2)
        {
            UIChooseLevel.instance.listLevel[level - 1].btnLevel.onClick.Invoke();
            SingletonPopup<UICustomItem>.Instance.PlayCampaign();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Level" && GameManager.Instance != null && GameManager.Instance.countMove == countMove));
        }

        // The ship's own bullets reach the enemies on screen (the physics stand-in raises no collisions by itself).
        static bool Fight(System.Func<bool> until)
        {
            return EngineLoop.RunUntil(() =>
            {
                BulletController bullet = Object.FindObjectsOfType<BulletController>().FirstOrDefault(b => b.gameObject.activeInHierarchy);
                if (bullet != null)
                    foreach (Enemy enemy in GameManager.aliveEnemies.ToArray())
                        enemy.SendMessage("OnTriggerEnter2D", bullet.GetComponent<Collider2D>());
                return until();
            }, 60 * 120);
        }

        static void HitTheShip()
        {
            var shot = new GameObject("EBull");
            shot.AddComponent<EBull>();
            Player.Instance.SendMessage("OnTriggerEnter2D", shot.AddComponent<BoxCollider2D>());
            Object.Destroy(shot);
            Assert.True(EngineLoop.RunUntil(() => UIGameplay.instance.dialogSaveMe.activeSelf));
            Frames(1);
        }

        [Fact]
        public void LevelOneIsPlayedWithTheShipFiringItsWavesPassAndTheWinPaysGoldAndOpensLevelTwo()
        {
            Prefabs("Level1-1", "Level1-2", "Level1-3", "Level1-4", "Level1-5");
            ChoseLevel(1);
            Play(1);
            Assert.Equal(GameManager.State.Playing, GameManager.state);
            Assert.True(EngineLoop.RunUntil(() => Object.FindObjectsOfType<BulletController>().Any(b => b.gameObject.activeInHierarchy)));

            Assert.True(Fight(() => GameManager.state == GameManager.State.Win));
            Assert.Equal(5, SingletonGame<LevelManager>.Instance.GetWave());
            Assert.True(UIGameplay.instance.dialogWin.activeSelf);
            Assert.True(Gold > 0);
            Assert.Equal(new EndGameGoldManager().TotalCampainGoldReward(1, GameManager.difficultLevelCampaign, 1, ItemManager.vip), Gold);
            Assert.Equal(2, DecodeData.Get(GAMESTATE.LEVEL, 0));
        }

        [Fact]
        public void PauseIsRefusedWhileTheShipEntersAndOpensOnceItHasEntered()
        {
            ChoseLevel(1);
            Play(1, 1);
            UIGameplay.instance.btnPause.onClick.Invoke();
            Assert.False(SingletonPopup<UIPause>.Instance.gameObject.activeSelf);

            Assert.True(EngineLoop.RunUntil(() => GameManager.Instance.countMove == 2));
            UIGameplay.instance.btnPause.onClick.Invoke();
            Assert.True(SingletonPopup<UIPause>.Instance.gameObject.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            SingletonPopup<UIPause>.Instance.ClickResume();
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ALockedLevelIsRefused()
        {
            ChoseLevel(1);
            int chosen = GameManager.levelScene;
            UIChooseLevel.instance.listLevel[1].btnLevel.onClick.Invoke();
            Frames(2);
            Assert.False(SingletonPopup<UICustomItem>.Instance.gameObject.activeSelf);
            Assert.Equal(chosen, GameManager.levelScene);
            Assert.Equal("ChoseLevel", ActiveScene);
        }

        [Fact]
        public void AHitAtLevelOneBringsTheSaveMeDialogAndTheFreeReviveResumesPlay()
        {
            ChoseLevel(1);
            Play(1);
            HitTheShip();
            Assert.True(UISaveMe.instance.btnRelifeFree.gameObject.activeSelf);

            UISaveMe.instance.btnRelifeFree.onClick.Invoke();
            SingletonPopup<DialogPauseAds>.Instance.ClickResume();
            Frames(2);
            Assert.False(UIGameplay.instance.dialogSaveMe.activeSelf);
            Assert.Equal(GameManager.State.Playing, GameManager.state);
            Assert.False(Player.Instance.IsDeath);
            Assert.True(Player.Instance.gameObject.activeSelf);
        }

        [Fact]
        public void AtAHigherLevelTheGoldReviveTakesGoldAndIsRefusedWithout()
        {
            ChoseLevel(3);
            Play(3);
            HitTheShip();
            int cost = UISaveMe.instance.GoldCost;
            Assert.True(cost > 0);
            Assert.Equal(cost.ToString("n0"), UISaveMe.instance.txtGold.text);

            UISaveMe.instance.btnRelifeGold.onClick.Invoke();
            Assert.True(SingletonPopup<DialogConfirm>.Instance.gameObject.activeSelf);
            Assert.True(UIGameplay.instance.dialogSaveMe.activeSelf);

            Singleton<GoldInapp>.Instance.UpdateGold(cost + 5, CollectGold.Campaign);
            UISaveMe.instance.btnRelifeGold.onClick.Invoke();
            Assert.Equal(5, Gold);
            SingletonPopup<DialogPauseAds>.Instance.ClickResume();
            Frames(2);
            Assert.Equal(GameManager.State.Playing, GameManager.state);
            Assert.False(Player.Instance.IsDeath);
        }

        [Fact]
        public void DecliningTheReviveEndsInTheLoseDialog()
        {
            ChoseLevel(1);
            Play(1);
            HitTheShip();
            UISaveMe.instance.btnSkip.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => UIGameplay.instance.dialogLose.activeSelf));
            Assert.False(UIGameplay.instance.dialogWin.activeSelf);
            Assert.Equal(1, DecodeData.Get(GAMESTATE.LEVEL, 1));
        }

        [Fact]
        public void ABossLevelChosenFromTheBossTabWinsWhenItsBossDies()
        {
            Prefabs("DataBossCampaign/LevelBoss4-1");
            DecodeData.Set(GAMESTATE.LEVEL_BOSS, 4);
            ChoseLevel(5);
            UIChooseLevel.instance.btnBoss.onClick.Invoke();
            Assert.True(UIChooseLevel.instance.groupBoss.activeSelf);
            Assert.Equal("1", OnlyBossTypeManager.instance.txtLevelBoss.text);

            UIChooseBoss.instance.btnEasy.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "BossCampaign" && GameManager.Instance != null && GameManager.Instance.countMove == 2));
            Assert.True(EngineLoop.RunUntil(() => NameBossView.Instance.nameBoss.text != ""));
            Assert.EndsWith(" - I", NameBossView.Instance.nameBoss.text);
            Assert.Equal(1, NameBossView.Instance.levelBossNow);

            Assert.True(Fight(() => GameManager.state == GameManager.State.Win));
            Assert.True(UIGameplay.instance.dialogWin.activeSelf);
            Assert.Equal(1, SingletonGame<LevelManager>.Instance.GetWave());
        }

        [Fact]
        public void ASpecialLevelWinsAndShowsTheSpecialResult()
        {
            Prefabs("LevelSpecial1-1", "LevelSpecial1-2", "LevelSpecial1-3", "LevelSpecial1-4", "LevelSpecial1-5");
            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(1), 1);
            ChoseLevel(7);
            var special = SingletonPopup<UILevelSpecial>.Instance;
            special.disableShip.SetActive(false); // the popup's "ship missing" cover starts hidden, as in its prefab
            special.Show(1);
            Frames(1);
            special.btnStart.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Level" && GameManager.Instance != null && GameManager.Instance.countMove == 2));

            Assert.True(Fight(() => GameManager.state == GameManager.State.Win));
            Assert.True(GameManager.Instance.isWinSpecialMode);
            Assert.True(UIGameplay.instance.dialogSpecialResult.activeSelf);
            Assert.False(UIGameplay.instance.dialogWin.activeSelf);
        }
    }
}
