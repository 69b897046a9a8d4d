/*
 * Plays the campaign and its side modes through the game's own buttons: the tutorial, campaign
 * levels, the try-now level, pause, revives, the boss tab, special levels and drone missions. It
 * checks the dialogs, gold and saved progress. Helpers take a returning player from Home to
 * ChoseLevel and into a level, then step the engine until a condition holds. Fight is the combat
 * driver for these tests and for ModesTests. Each frame it takes one active ship bullet and sends
 * OnTriggerEnter2D with that bullet's collider to every live enemy whose Collider2D is enabled.
 * Dispose resets the ItemManager and GameManager statics these tests change.
 */
using System.Linq;
using ABIPlugins;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Play
{
    public class CampaignTests : ServerTest
    {
        public override void Dispose()
        {
            // Chained assignments: every special-mode flag becomes false, and the bomb type, start
            // ship and try-now ship become 0.
            ItemManager.isSpecialMode = ItemManager.isSpecialDrone = ItemManager.isSpecialSkin = ItemManager.activeBoom = false;
            ItemManager.typeActiveBomb = ItemManager.startShip = ItemManager.shipTryNow = 0;
            ItemManager.isBackSelectLV = false;
            // levelScene and difficultLevelBoss both go back to 1.
            GameManager.levelScene = GameManager.difficultLevelBoss = 1;
            base.Dispose();
        }

        // A returning player at the given campaign level goes from the first scene to Home, then through Home's
        // single-player button to ChoseLevel.
        void ChoseLevel(int level)
        {
            // ComeHome gives the Home controller, whose single-player button leads to ChoseLevel.
            ComeHome(level).btnSingleplayer.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ChoseLevel" && UIChooseLevel.instance != null));
            Frames(2);
        }

        // The level's button, the ship-and-items popup's Play, and the ship's entry into the level.
        static void Play(int level, int countMove = 2)
        {
            // The level buttons are listed from index 0, so level n is at index n − 1.
            UIChooseLevel.instance.listLevel[level - 1].btnLevel.onClick.Invoke();
            SingletonPopup<UICustomItem>.Instance.PlayCampaign();
            // countMove is 1 while the ship is still entering and 2 once it has entered, as the
            // pause test shows. Passing 1 returns before the entry ends.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Level" && GameManager.Instance != null && GameManager.Instance.countMove == countMove));
        }

        // The ship's own bullets reach the enemies on screen that can be hit (the physics stand-in raises no collisions by itself).
        internal static bool Fight(System.Func<bool> until)
        {
            return EngineLoop.RunUntil(() =>
            {
                // One active bullet is enough, and its collider is sent to every enemy that can be
                // hit.
                BulletController bullet = Object.FindObjectsOfType<BulletController>().FirstOrDefault(b => b.gameObject.activeInHierarchy);
                if (bullet != null)
                    foreach (Enemy enemy in GameManager.aliveEnemies.ToArray())
                        if (enemy.GetComponent<Collider2D>() is Collider2D body && body.enabled)
                            enemy.SendMessage("OnTriggerEnter2D", bullet.GetComponent<Collider2D>());
                return until();
            }, 60 * 120);
        }

        // A wave's enemy fires, and its bullet reaches the ship.
        static void HitTheShip()
        {
            EBull shot = null;
            // Only an enemy bullet inside a bullet pattern counts as a shot.
            Assert.True(EngineLoop.RunUntil(() => (shot = Object.FindObjectOfType<EBull>()) != null && shot.GetComponentInParent<UbhBullet>() != null));
            // The shot's collider is sent to the ship as its trigger.
            Player.Instance.SendMessage("OnTriggerEnter2D", shot.GetComponent<Collider2D>());
            Assert.True(EngineLoop.RunUntil(() => UIGameplay.instance.dialogSaveMe.activeSelf));
            Frames(1);
        }

        // A new player's first start opens the tutorial: its tap starts the waves and each of its pauses, the boss falls,
        // and Home on the win dialog passes it, so that the next start opens Home.
        [Fact]
        public void ANewPlayersTutorialPlaysToItsEndAndTheNextStartOpensHome()
        {
            // The scenes are registered before the first scene loads.
            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Level" && Object.FindObjectOfType<TutorialManager>() != null));
            TutorialManager tutorial = Object.FindObjectOfType<TutorialManager>();
            Assert.True(EngineLoop.RunUntil(() => tutorial.hand.activeSelf));
            Button tap = tutorial.GetComponent<Button>();
            tap.onClick.Invoke();
            // The tap hides the tutorial's hand.
            Assert.False(tutorial.hand.activeSelf);

            Assert.True(Fight(() =>
            {
                // Each of the tutorial's pauses is passed with the same tap.
                if (GameContext.Instance.isPause) tap.onClick.Invoke();
                return GameManager.state == GameManager.State.Win;
            }));
            // The tutorial level has 5 waves.
            Assert.Equal(5, SingletonGame<LevelManager>.Instance.GetWave());
            Assert.True(EngineLoop.RunUntil(() => UIGameplay.instance.dialogWin.activeSelf));
            UIGameplay.instance.btnHomeWin.onClick.Invoke();
            // Home on the tutorial's win dialog goes on to ChoseLevel.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ChoseLevel"));

            SceneManager.LoadScene(Scenes.First);
            // The next start, from the first scene, opens Home, so the tutorial counts as passed.
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home"));
        }

        // Level 3 won with today's campaign quest 2 (campaign wins): the win dialog shows the level and counts the quest
        // and the campaign victories achievement.
        [Fact]
        public void ACampaignWinShowsItsLevelAndCountsTodaysCampaignQuestAndTheVictories()
        {
            ChoseLevel(3);
            // The quest id is stored before GetCurrentValue, so the quest manager reads quest 2.
            PlayerPrefs.SetInt("campain_Quest", 2);
            DailyQuestManager.GetCurrentValue();
            Play(3);
            Assert.True(Fight(() => GameManager.state == GameManager.State.Win));
            Assert.True(EngineLoop.RunUntil(() => UIGameplay.instance.dialogWin.activeSelf));
            Frames(1);
            // The title is the localized level title, a space, and the level number.
            Assert.Equal(LevelTitle(3), UIGameplay.instance.dialogWin.GetComponent<UIEndgameController>().txtLevel.text);
            Assert.Equal(1, PlayerPrefs.GetInt("campain_Value"));
            Assert.Equal(1, PlayerPrefs.GetInt("timesVictoryCampaign"));
        }

        static string LevelTitle(int level)
        {
            return Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_level) + " " + level;
        }

        // The level's enemies fly their paths in and the power-up one drops is taken, with no exception logged.
        [Fact]
        public void LevelOneIsPlayedWithTheShipFiringItsWavesPassAndTheWinPaysGoldAndOpensLevelTwo()
        {
            ChoseLevel(1);
            Play(1);
            Assert.Equal(GameManager.State.Playing, GameManager.state);
            Assert.Empty(Failures(() =>
            {
                Assert.True(EngineLoop.RunUntil(() => Object.FindObjectsOfType<BulletController>().Any(b => b.gameObject.activeInHierarchy)));
                Assert.True(EngineLoop.RunUntil(() => GameManager.aliveEnemies.Any(e => e.GetComponent<EnemyFly>() != null)));
                Frames(60 * 5); // the first enemies end their path in, unhit

                // The wave's enemy that drops a power-up leaves it falling; the ship collects it and its power shows.
                BonusController bonus = null;
                Assert.True(Fight(() => (bonus = Object.FindObjectOfType<BonusController>()) != null));
                var ship = PlayerController.Instance;
                // The ship's bullet level and type are kept to compare after the pickup.
                int level = ship.levelBull, type = ship.typeBull;
                bonus.SendMessage("OnTriggerEnter2D", Player.Instance.GetComponent<Collider2D>());
                // The pickup either raises the bullet level or changes the bullet type.
                Assert.True(ship.levelBull > level || ship.typeBull != type);
                Assert.False(bonus.gameObject.activeSelf);
                // The power meter shows the zero-based bullet level plus one: level 0 shows as 1.
                Assert.Equal((ship.levelBull + 1).ToString(), SingletonGame<PowerController>.Instance.mesh.text);
                Assert.True(SingletonGame<PowerController>.Instance.powerIndex[ship.levelBull].activeSelf);

                Assert.True(Fight(() => GameManager.state == GameManager.State.Win));
            }));
            Assert.Equal(5, SingletonGame<LevelManager>.Instance.GetWave());
            Assert.True(UIGameplay.instance.dialogWin.activeSelf);
            Assert.True(Gold > 0);
            // The paid gold matches EndGameGoldManager's campaign reward for level 1 at the
            // current difficulty and VIP.
            Assert.Equal(new EndGameGoldManager().TotalCampainGoldReward(1, GameManager.difficultLevelCampaign, 1, ItemManager.vip), Gold);
            // Winning level 1 saves campaign level 2.
            Assert.Equal(2, DecodeData.Get(GAMESTATE.LEVEL, 0));
        }

        // Home's "try now" bomb plays level 0, the Level scene's own five waves.
        [Fact]
        public void TheTryNowLevelFromHomePlaysItsWaves()
        {
            // The try-now bomb from Home starts level 0.
            ComeHome(5).ClickTryNowBomb();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Level" && GameManager.Instance != null && GameManager.Instance.countMove == 2));
            Assert.Equal(5, SingletonGame<LevelManager>.Instance.waveLength);
            Assert.True(EngineLoop.RunUntil(() => GameManager.aliveEnemies.Exists(e => e.GetComponent<EnemyFly>() != null)));
            // Wave 1 is under way once a flying enemy is alive.
            Assert.Equal(1, SingletonGame<LevelManager>.Instance.GetWave());
        }

        [Fact]
        public void PauseIsRefusedWhileTheShipEntersAndOpensOnceItHasEntered()
        {
            ChoseLevel(1);
            Play(1, 1);
            // While the ship is still entering (countMove 1), pause opens nothing.
            UIGameplay.instance.btnPause.onClick.Invoke();
            Assert.False(SingletonPopup<UIPause>.Instance.gameObject.activeSelf);

            Assert.True(EngineLoop.RunUntil(() => GameManager.Instance.countMove == 2));
            UIGameplay.instance.btnPause.onClick.Invoke();
            Assert.True(SingletonPopup<UIPause>.Instance.gameObject.activeSelf);
            // An open pause stops time, and resume restarts it.
            Assert.Equal(0f, Time.timeScale);
            SingletonPopup<UIPause>.Instance.ClickResume();
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ALockedLevelIsRefused()
        {
            ChoseLevel(1);
            int chosen = GameManager.levelScene;
            // Index 1 is level 2, which is locked for a player at level 1.
            UIChooseLevel.instance.listLevel[1].btnLevel.onClick.Invoke();
            Frames(2);
            Assert.False(SingletonPopup<UICustomItem>.Instance.gameObject.activeSelf);
            // The chosen level stays as it was, and no popup or scene change follows.
            Assert.Equal(chosen, GameManager.levelScene);
            Assert.Equal("ChoseLevel", ActiveScene);
        }

        [Fact]
        public void AHitAtLevelOneBringsTheSaveMeDialogAndTheFreeReviveResumesPlay()
        {
            ChoseLevel(1);
            Play(1);
            HitTheShip();
            // At level 1, the revive offered is the free one.
            Assert.True(UISaveMe.instance.btnRelifeFree.gameObject.activeSelf);

            UISaveMe.instance.btnRelifeFree.onClick.Invoke();
            // The revive goes through the ads pause dialog, whose resume returns to play.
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
            // The gold cost shows with a thousands separator.
            Assert.Equal(cost.ToString("n0"), UISaveMe.instance.txtGold.text);

            UISaveMe.instance.btnRelifeGold.onClick.Invoke();
            // Without enough gold, a confirm dialog opens and the save-me dialog stays.
            Assert.True(SingletonPopup<DialogConfirm>.Instance.gameObject.activeSelf);
            Assert.True(UIGameplay.instance.dialogSaveMe.activeSelf);

            Singleton<GoldInapp>.Instance.UpdateGold(cost + 5, CollectGold.Campaign);
            UISaveMe.instance.btnRelifeGold.onClick.Invoke();
            // With the cost plus 5 in hand, the revive leaves exactly 5 gold.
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
            Assert.Equal(LevelTitle(1), UIGameplay.instance.dialogLose.GetComponent<UIEndgameController>().txtLevel.text);
            // Losing leaves the saved campaign level at 1.
            Assert.Equal(1, DecodeData.Get(GAMESTATE.LEVEL, 1));
        }

        // The boss's win dialog pays the boss's gold and its first star, which opens Medium on the boss tab.
        [Fact]
        public void ABossLevelChosenFromTheBossTabWinsWhenItsBossDiesPaysItsStarAndOpensMedium()
        {
            // The boss level set here, 4, is the one in the boss prefab's name and in the
            // StarBoss4 key below.
            DecodeData.Set(GAMESTATE.LEVEL_BOSS, 4);
            ChoseLevel(5);
            UIChooseLevel.instance.btnBoss.onClick.Invoke();
            Assert.True(UIChooseLevel.instance.groupBoss.activeSelf);
            // The boss board shows 1 for this boss.
            Assert.Equal("1", OnlyBossTypeManager.instance.txtLevelBoss.text);

            UIChooseBoss.instance.btnEasy.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "BossCampaign" && GameManager.Instance != null && GameManager.Instance.countMove == 2));
            Assert.True(EngineLoop.RunUntil(() => NameBossView.Instance.nameBoss.text != ""));
            // Easy gives the boss's name a " - I" ending and boss level 1.
            Assert.EndsWith(" - I", NameBossView.Instance.nameBoss.text);
            Assert.Equal(1, NameBossView.Instance.levelBossNow);

            MGBossController boss = null;
            Assert.True(EngineLoop.RunUntil(() => (boss = GameObject.Find("LevelBoss4-1(Clone)/Boss")?.GetComponent<MGBossController>()) != null));
            // The boss goes through its phase 1 before the win.
            Assert.True(Fight(() => boss.currentPhase == 1));
            Assert.True(Fight(() => GameManager.state == GameManager.State.Win));
            Assert.True(UIGameplay.instance.dialogWin.activeSelf);
            Assert.Equal(1, SingletonGame<LevelManager>.Instance.GetWave());
            Assert.Equal(1, PlayerPrefs.GetInt("StarBoss4"));
            int gold = new EndGameGoldManager().LevelBossToGoldReward(1, 1, 0);
            // The gold arrives after the win dialog, so the test waits for it. It equals
            // LevelBossToGoldReward(1, 1, 0).
            Assert.True(EngineLoop.RunUntil(() => Gold == gold));
            // The dialog shows the gold with a plus sign and a thousands separator.
            Assert.Equal("+" + gold.ToString("n0"), UIGameplay.instance.dialogWin.GetComponent<DialogBossCampaign>().gold.text);

            UIGameplay.instance.btnNext.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ChoseLevel" && UIChooseLevel.instance != null && UIChooseLevel.instance.groupBoss.activeSelf));
            Frames(2);
            // The first star shows on the boss board.
            Assert.True(OnlyBossTypeManager.instance.stars[0].activeSelf);
            UIChooseBoss.instance.btnMedium.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "BossCampaign"));
            // With the first star won, Medium starts the boss level on Medium difficulty.
            Assert.Equal((int)BossType.Medium, GameManager.difficultLevelBoss);
        }

        // Special level 1 won from the board pays its first reward (2,000 gold) in its result, and the board shows its star.
        [Fact]
        public void ASpecialLevelWonFromTheBoardPaysItsRewardAndTheBoardShowsItsStar()
        {
            DecodeData.Set(UpgradeWP.GetSpaceShipPrefsNew(1), 1);
            ChoseLevel(7);
            // The special board's entries are found by their level, not by their order.
            Object.FindObjectsOfType<UILevelSpecialItem>().First(item => item.level == 1).btnLevel.onClick.Invoke();
            var special = SingletonPopup<UILevelSpecial>.Instance;
            Assert.True(special.gameObject.activeSelf);
            Frames(1);
            special.btnStart.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Level" && GameManager.Instance != null && GameManager.Instance.countMove == 2));

            Assert.True(Fight(() => GameManager.state == GameManager.State.Win));
            Assert.True(GameManager.Instance.isWinSpecialMode);
            // A special level's win shows its own result, not the campaign win dialog.
            Assert.True(UIGameplay.instance.dialogSpecialResult.activeSelf);
            Assert.False(UIGameplay.instance.dialogWin.activeSelf);
            var result = UIGameplay.instance.dialogSpecialResult.GetComponent<UIEndSpecialMode>();
            Assert.True(EngineLoop.RunUntil(() => Gold == 2000));
            Assert.Equal("2,000", result.txtAward.text);
            Assert.Equal("2,000", UIRewardAll.instance.itemReward[0].txtValue.text);
            // The pass is saved under special level 1.
            Assert.Equal(1, PlayerPrefs.GetInt("PassLevelSpecial1"));

            result.btnHome.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Home" && Object.FindObjectOfType<HomeController>() != null));
            Frames(2);
            Object.FindObjectOfType<HomeController>().btnSingleplayer.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "ChoseLevel" && UIChooseLevel.instance != null));
            Frames(2);
            // Back on the board through Home, special level 1 shows its star.
            Assert.True(Object.FindObjectsOfType<UILevelSpecialItem>().First(item => item.level == 1).star.activeSelf);
        }

        // Special level 1 passed, its board opens on the skin quest (ship 1's skin 1 owned): bombs fall from the top of the
        // screen while the waves are fought, and the win pays the quest's first reward (3,000 gold) and marks its pass.
        [Fact]
        public void ASpecialLevelsSkinQuestDropsBombsAndItsWinPaysAndMarksThePass()
        {
            // With special level 1 already passed, its popup opens on the skin quest.
            PlayerPrefs.SetInt("PassLevelSpecial1", 1);
            DecodeData.Set(GAMESTATE.SKIN + 11, 1);
            ChoseLevel(7);
            Object.FindObjectsOfType<UILevelSpecialItem>().First(item => item.level == 1).btnLevel.onClick.Invoke();
            var special = SingletonPopup<UILevelSpecial>.Instance;
            Frames(1);
            Assert.True(special.skinQuest.activeSelf);
            special.btnStart.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Level" && GameManager.Instance != null && GameManager.Instance.countMove == 2));
            // The skin quest starts the level in special skin mode.
            Assert.True(ItemManager.isSpecialSkin);

            Assert.Empty(Failures(() =>
            {
                // A bomb falls within the first 600 frames.
                Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<Ebomb>() != null, 60 * 10));
                Assert.True(Fight(() => GameManager.state == GameManager.State.Win));
                Assert.True(UIGameplay.instance.dialogSpecialResult.activeSelf);
                Assert.True(EngineLoop.RunUntil(() => Gold == 3000));
            }));
            Assert.Equal("3,000", UIGameplay.instance.dialogSpecialResult.GetComponent<UIEndSpecialMode>().txtAward.text);
            // The skin quest's pass is saved under special level 1.
            Assert.Equal(1, PlayerPrefs.GetInt("PassSkinSpecial1"));
        }

        static UILevelSpecialDrone Drone(int level)
        {
            // Drones are found by their mission level, not by their order.
            return Object.FindObjectsOfType<UILevelSpecialDrone>().First(drone => drone.level == level);
        }

        // A returning player who owns drone 1 (and the starter ship 1) flies drone mission 1 from the drone board on Medium,
        // the mode it opens with: the mission's waves with its traps; the win pays its coins and ticket and marks the pass,
        // and the mission's popup, opened again from the result, offers Hard next.
        [Fact]
        public void DroneMissionOneOnMediumFliesItsWavesWithTrapsAndTheWinPaysAndMarksThePass()
        {
            DecodeData.Set(GAMESTATE.MINI_SHIP + 1, 1);
            ChoseLevel(11);
            Drone(1).btnLevel.onClick.Invoke();
            var mission = SingletonPopup<UIPopupSpecialDrone>.Instance;
            Assert.True(mission.gameObject.activeSelf);
            Assert.Equal("Mission D1", mission.txtNameMission.text);
            // The popup opens on Medium, with Hard not yet available.
            Assert.True(mission.selectState[0].activeSelf);
            Assert.False(mission.btnHard.interactable);
            Assert.Equal("2,000", mission.txtCoin.text);
            Assert.Equal("x1", mission.txtTicket.text);
            Frames(1);
            mission.btnStart.onClick.Invoke();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Level" && GameManager.Instance != null && GameManager.Instance.countMove == 2));
            Assert.Equal(5, SingletonGame<LevelManager>.Instance.waveLength);
            Assert.True(GameManager.Instance.trapManager.gameObject.activeSelf);
            // A trap shows within 3600 frames.
            Assert.True(EngineLoop.RunUntil(() => TrapShown(), 60 * 60));

            int gold = Gold;
            Assert.True(Fight(() => GameManager.state == GameManager.State.Win));
            Assert.Equal(5, SingletonGame<LevelManager>.Instance.GetWave());
            Assert.True(UIGameplay.instance.dialogSpecialDroneResult.activeSelf);
            Frames(1);
            var result = UIGameplay.instance.dialogSpecialDroneResult.GetComponent<UIEndDroneSpecial>();
            Assert.Equal("Victory", result.txtTitle.text);
            Assert.Equal("2,000", result.txtAward.text);
            // The win adds exactly 2,000 gold to what the player had before.
            Assert.Equal(gold + 2000, Gold);
            Assert.Equal(1, ItemManager.Instance.GetTicketMiniship());
            // Drone mission 1 is saved as passed once.
            Assert.Equal(1, ItemManager.Instance.GetPassDroneSpecial(1));

            result.btnReplay.onClick.Invoke();
            mission = SingletonPopup<UIPopupSpecialDrone>.Instance;
            Assert.True(mission.gameObject.activeSelf);
            Assert.True(mission.selectState[1].activeSelf);
            // Replay reopens the popup on Hard. The progress bar is at 0.33, one of the mission's
            // three modes, and two tickets are offered.
            Assert.Equal(0.33f, mission.imgProgress.fillAmount);
            Assert.Equal("x2", mission.txtTicket.text);
        }

        // A trap of the mission (one of the first six) shows: its warning (a mark of its list, the poison) or what it drops.
        static bool TrapShown()
        {
            TrapManager traps = TrapManager.instance;
            Transform pool = PoolManager.Pools[PoolUtils.POOL_KEY].transform;
            // The first check is the poison's effect.
            return traps.trapPoison.poisonFx.activeSelf
                || traps.GetComponentsInChildren<Transform>().Any(t => t.parent.parent != null && t.parent.parent.parent == traps.transform)
                || pool.GetComponentsInChildren<Transform>().Any(t => t.parent == pool && (t.name.StartsWith("BlackHole") || t.name.StartsWith("TrapTotem")));
        }

        // Drone mission 3 opens past campaign level 30; mission 2, passed in all three modes (its star on the board), opens
        // every mode, but without its drone it does not start: the game's own messages. The message's OK opens Upgrade's
        // drone tab on drone 2, locked, with the player's tickets.
        [Fact]
        public void ADroneMissionBelowItsLevelOrWithoutItsDroneIsRefusedAndItsDroneOpensInUpgrade()
        {
            // Storing 3 marks mission 2 as passed in all three modes.
            PlayerPrefs.SetInt("PassDroneSpecial2", 3);
            PlayerPrefs.SetInt("TicketMiniship", 3);
            // Campaign level 21 is below mission 3's level 30.
            ChoseLevel(21);
            Drone(3).btnLevel.onClick.Invoke();
            Assert.Equal("Pass level 30.", Dialog);
            Assert.False(SingletonPopup<UIPopupSpecialDrone>.Instance.gameObject.activeSelf);
            // The message is hidden before mission 2 is tried.
            SingletonPopup<DialogConfirm>.Instance.Hide();

            Assert.True(Drone(2).star.activeSelf);
            Drone(2).btnLevel.onClick.Invoke();
            var mission = SingletonPopup<UIPopupSpecialDrone>.Instance;
            // The popup marks the drone as missing, yet Hard can still be picked.
            Assert.True(mission.disableDrone.activeSelf);
            Assert.True(mission.btnHard.interactable);
            mission.btnHard.onClick.Invoke();
            Assert.True(mission.selectState[1].activeSelf);
            Assert.False(mission.selectState[0].activeSelf);
            Frames(1);
            mission.btnStart.onClick.Invoke();
            Assert.Equal("Require unlock \n<Color=yellow>Drone2</Color>", Dialog);
            Frames(60);
            Assert.Equal("ChoseLevel", ActiveScene);
            // No drone mission starts: the scene stays and the drone flag is still false.
            Assert.False(ItemManager.isSpecialDrone);

            SingletonPopup<DialogConfirm>.Instance.OnClickYes();
            Assert.True(EngineLoop.RunUntil(() => ActiveScene == "Upgrade" && UIMiniShip.instance != null));
            Assert.True(UIUpgradeShip.instance.groupMini.activeSelf);
            // Index 1 is drone 2, shown locked with the 3 tickets stored above.
            Assert.Equal(1, UIMiniShip.instance.indexMini);
            Assert.True(UIMiniShip.instance.objLock.activeSelf);
            Assert.Equal("3", UIMiniShip.instance.txtTicket.text);
        }
    }
}
