/*
 * Runs one gameplay scene: Start records first plays, warms object pools, resets per-run statics
 * and picks a level loader from the mode flags (special, boss campaign, event, world boss, clan
 * boss, campaign, or endless and tournament). Other code sets the static state, and Update polls
 * it each frame, turning WaitWin into the win flow, GameOver into a revive offer or purchase
 * popup, and PvP outcomes into delayed result coroutines. The checkDelay flag makes each of those
 * outcome handlers run once until Relife clears it. Rewards are worked out in RewardGold,
 * RewardGoldEndless, ShowLose and CalculateWinAmount, then kept through PlayerPrefs and
 * DecodeData. Crystal drops depend on a random roll that DropCrystal draws again after each check.
 */
using ABIPlugins;
using DG.Tweening;
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Scene controller built on PvPGameMonoBehaviour. OnEnable and OnDisable do their own work first
/// and then call the base versions.
/// </summary>
public class GameManager : PvPGameMonoBehaviour
{
				/// <summary>
				/// Filled from the inspector or, when left empty, spawned in Awake from the
				/// MG/CanvasHUD resource.
				/// </summary>
				public MGCanvasHUD hud;

				/// <summary>
				/// Cache behind configGame. If the resource is missing, loadData returns null, so
				/// every later read of configGame tries the load again.
				/// </summary>
				private static LitJson.JsonData _configGame;

				/// <summary>
				/// Set in Awake, so the most recently awakened manager is the one other code
				/// reaches. Nothing in this class clears it.
				/// </summary>
				public static GameManager Instance;

				/// <summary>
				/// Parses DataGeneral/Game on first read and hands back the same JsonData object
				/// afterwards.
				/// </summary>
				public static LitJson.JsonData configGame
				{
								get
								{
												if (_configGame == null)
												{
																_configGame = loadData("DataGeneral/Game");
												}
												return _configGame;
								}
				}

				/// <summary>
				/// Instance is assigned before the effect manager init and the HUD spawn, so code
				/// run by either can already read it.
				/// </summary>
				public virtual void Awake()
				{
								Instance = this;

								MGEffectManager.Init();
								if (hud == null)
								{
												// Resources.Load gives null for a missing prefab,
												// and Instantiate then throws, so the MG/CanvasHUD
												// resource must exist whenever hud is not assigned.
												hud = Instantiate(Resources.Load<GameObject>("MG/CanvasHUD")).GetComponent<MGCanvasHUD>();
								}
				}

				/// <summary>
				/// Returns the parsed JSON of the TextAsset at a Resources path, or null when
				/// nothing loads there. The explicit cast throws if the asset at that path is not a
				/// TextAsset.
				/// </summary>
				public static LitJson.JsonData loadData(string path)
				{
								var file = (TextAsset)Resources.Load(path);
								if (file != null)
								{
												return LitJson.JsonMapper.ToObject(file.text);
								}
								return null;
				}
				/// <summary>
				/// The tournament handler subscription depends on isTournament. The flag must keep
				/// the same value until OnDisable, or the handler is not removed.
				/// </summary>
				public override void OnEnable()
				{
								if (isTournament)
								{
												TournamentHandler.Instance.OnTournamentEvent += OnTournamentEvent;
								}
								base.OnEnable();
				}

				/// <summary>
				/// The active win dialog acts as a once-only guard. It raises the stored endless
				/// milestone only when the new one is higher, then shows the result after a delay.
				/// </summary>
				public void ShowEndLessStageWin()
				{
								if (!uiGameplayController.dialogWin.activeInHierarchy)
								{
												int maxEndlessStage = EndlessLevelGenerator.GetSaveMileStone;
												if (AchivermentManager.maxStagePassEndless < maxEndlessStage)
												{
																AchivermentManager.maxStagePassEndless = maxEndlessStage;
																AchivermentManager.Instance.UpdateData();
												}
												AnalysticManager.Instance.StateVictoryEndless(maxEndlessStage);
												// Update's WaitWin step advances countMove only when
												// it equals 2. Setting it to 3 here puts it past
												// that step.
												countMove = 3;
												StartCoroutine(WaitShowResultEndless());
								}
				}
				/// <summary>
				/// WaitForSeconds counts scaled time, so the 1.2 second wait only finishes while
				/// Time.timeScale is above zero. The timeScale reset to 1 comes after the wait.
				/// </summary>
				IEnumerator WaitShowResultEndless()
				{
								yield return new WaitForSeconds(1.2f);

								state = State.Win;
								RewardGoldEndless();
								uiGameplayController.dialogWin.SetActive(true);
								uiGameplayController.HideUiObj();
								uiGameplayController.bgDark.SetActive(true);
								Time.timeScale = 1;
								// Lets Update start adding frame time to timeGameOver.
								checkGameOver = true;
				}

				public override void OnDisable()
				{
								if (isTournament)
								{
												TournamentHandler.Instance.OnTournamentEvent -= OnTournamentEvent;
								}

								// aliveEnemies is static and outlives the scene, so it is emptied
								// here and the next scene starts with no stale enemies.
								aliveEnemies.Clear();

								base.OnDisable();
				}
				/// <summary>
				/// Linear scan of aliveEnemies. A negative searchRange means no limit, and the
				/// range check includes its edge. On a tie the first enemy found is kept. Example:
				/// with enemies at distance 3 and 5 and searchRange 4, the result is the enemy at
				/// 3. If every enemy is excluded or out of range, the result is null.
				/// </summary>
				public Enemy GetClosestEnemyInRange(Vector3 fromPoint, float searchRange = -1, List<Enemy> exclude = null)
				{
								Enemy result = null;
								float minDis = float.MaxValue;
								float curDis;
								foreach (var enemy in aliveEnemies)
								{
												if (exclude != null && exclude.Contains(enemy))
												{
																continue;
												}

												// Full 3D distance, so z offsets count as well as x
												// and y.
												curDis = (enemy.transform.position - fromPoint).magnitude;
												if (searchRange < 0 || searchRange >= curDis)
												{
																if (curDis < minDis)
																{
																				minDis = curDis;
																				result = enemy;
																}
												}
								}

								return result;
				}

				/// <summary>
				/// Picks uniformly among the enemies that are not excluded. Only a searchRange
				/// above zero filters by distance, so 0 or a negative value means no limit. Returns
				/// null when the list is empty or nothing qualifies.
				/// </summary>
				public Enemy GetRandomEnemyInRange(Vector3 fromPoint, float searchRange = -1, List<Enemy> exclude = null)
				{
								if (aliveEnemies.Count == 0)
								{
												return null;
								}

								Enemy result = null;
								List<Enemy> availEnemies = new List<Enemy>();

								if (searchRange > 0)
								{
												float curDis = 0;
												foreach (var enemy in aliveEnemies)
												{
																if (exclude != null && exclude.Contains(enemy))
																{
																				continue;
																}

																curDis = (enemy.transform.position - fromPoint).magnitude;
																// The range check includes its edge: an enemy
																// exactly searchRange away is still a candidate.
																if (curDis <= searchRange)
																{
																				availEnemies.Add(enemy);
																}
												}

												if (availEnemies.Count > 0)
												{
																result = availEnemies[UnityEngine.Random.Range(0, availEnemies.Count)];
												}
								}
								else
								{
												foreach (var enemy in aliveEnemies)
												{
																if (exclude != null && exclude.Contains(enemy))
																{
																				continue;
																}

																availEnemies.Add(enemy);
												}
								}

								// The integer form of Random.Range excludes its upper bound, so
								// the index always falls in 0..Count-1.
								if (availEnemies.Count > 0)
								{
												result = availEnemies[UnityEngine.Random.Range(0, availEnemies.Count)];
								}

								return result;
				}

				/// <summary>
				/// Shared, static list of live enemies that other gameplay code fills and removes
				/// from. This class only reads it and clears it in OnDisable.
				/// </summary>
				public static List<Enemy> aliveEnemies = new List<Enemy>();

				/// <summary>
				/// Static, so it keeps its value across scene loads. Start sets StartGame, and the
				/// next Update moves it to Playing.
				/// </summary>
				public static State state = State.Playing;

				/// <summary>
				/// Game phases. Update reacts only to StartGame, WaitWin, GameOver and the four PvP
				/// outcome values; the rest are set and read elsewhere.
				/// </summary>
				public enum State
				{
								GameOver,
								Playing,
								StartGame,
								Pause,
								WaitWin,
								Win,
								WinMulti,
								LoseMulti,
								DontLoadMulti,
								Die,
								Lose4PvP,
								Win4Pvp,
								Lose, Ready, Idle,
				}

				public UIGameplay uiGameplayController;

				public TrapManager trapManager;

				/// <summary>
				/// Static level number, kept across scene loads. It chooses the campaign, event and
				/// boss prefab names, the event coin entry and the reward sizes. 0 leads into the
				/// trial path in ShowWin and ShowLose.
				/// </summary>
				public static int levelScene = 1;

				/// <summary>
				/// Boss difficulty, used in the boss prefab name, the crystal chance (1, 2 or 3)
				/// and the per-boss crystal counter key.
				/// </summary>
				public static int difficultLevelBoss = 1;

				/// <summary>
				/// Campaign difficulty. ShowWin moves the stored pass value up one step at a time,
				/// capped at 3. LoadEndlessLevel resets it to 0.
				/// </summary>
				public static int difficultLevelCampaign = 0;

				/// <summary>
				/// Set by Relife and reset by each level loader. Lets reward code know the player
				/// revived during this level.
				/// </summary>
				public static bool relifeInlevel = false;

				public bool endless;

				public GameObject uiObj;

				public GroupLife groupLife;

				/// <summary>
				/// Counts game-overs in the current run. GameOver compares it with the allowed
				/// revives, and endless saves and restores it under CountSaveMe.
				/// </summary>
				public static int countSave = 0;

				/// <summary>
				/// Seconds spent in WaitWin, counted in scaled time. Reset to 0 once Win runs.
				/// </summary>
				float sec = 0;

				/// <summary>
				/// One-shot guard shared by Win, GameOver, OutOfTime and the PvP result coroutines,
				/// so each fires once even though Update polls every frame. Relife clears it.
				/// </summary>
				bool checkDelay = false;

				/// <summary>
				/// Static gold figure for the run, set by the reward paths and read by result UI
				/// and daily tasks. Start and the event and drone loaders zero it.
				/// </summary>
				public static int goldMake = 0;

				public static int goldBossMake = 0;

				public bool isWinEndless;

				/// <summary>
				/// Endless lives: 3 on a fresh run or in a tournament, restored from SaveLife when
				/// resuming, set to 1 by Relife.
				/// </summary>
				public int endlessLife;

				public int dieByBossCampaign;

				public bool isCampaign = false;

				public bool bossCampaign;

				public bool multiPlayer;

				public bool fourPvP;

				public bool pvpTeam = false;

				public bool bossWorld;

				public bool multiClanTour;

				public bool firstWinLevelBoss;

				public GameObject titleMulti;

				public static float timeGameOver = 0;

				/// <summary>
				/// While true, Update adds frame time to the static timeGameOver.
				/// </summary>
				bool checkGameOver = false;

				public GameObject obPause;

				/// <summary>
				/// Roll from 0 to 99 compared with the percent thresholds in CheckDropCrystal.
				/// Drawn in Start and again after every DropCrystal call.
				/// </summary>
				private int percentDrop;

				public bool isEvent;

				public bool isBossWorld;

				public bool isClanBoss;

				public bool isTournament;

				/// <summary>
				/// Set once a tournament StartReward event is handled. After that, ShowEndLess does
				/// nothing in tournament mode.
				/// </summary>
				bool endEvent = false;

				public GameObject player;
				public TimeController timeController;

				/// <summary>
				/// Coin factor per event level, read at levelScene - 1, so event levels run 1 to
				/// 20. A win pays 10 times the entry; a loss pays the entry times waves cleared.
				/// Example: level 5 reads 2, so a win pays 20.
				/// </summary>
				private int[] eventCoinPerWave =
				{
								1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5, 5
				};

				public Dictionary<string, GameObject> LevelDict = new Dictionary<string, GameObject>();

				[Header("Special Mode")]
				public GameObject fxSpecialMode;

				public GameObject fxSpecialSkin;

				public bool isWinSpecialMode = false;

				[Header("MiniShip")]
				public int miniLeft;

				public int miniRight;

				public int replaceTurn;

				public int countMove;

				/// <summary>
				/// Set when the tournament-end confirm is shown. GameOver then returns before
				/// opening the endless purchase popup.
				/// </summary>
				bool showEndTournament;

				/// <summary>
				/// When not zero, UpdateSaveEndlessState keeps the current ship instead of
				/// restoring the saved ship type and power.
				/// </summary>
				public int startShip;

				/// <summary>
				/// Reset to false two seconds after ReCheckDropMini is called.
				/// </summary>
				public bool isDropMini;

				[Header("World Boss")]
				public GameObject boss1;
				public GameObject boss2;

				[Header("Clan Boss")]
				public GameObject clanBoss;
				public MGBossController clanBossController;

				/// <summary>
				/// Spawns one of each pooled prefab and despawns it at once, so the pools hold an
				/// instance before play. World boss and clan boss scenes skip this. The event list
				/// leaves out BonusQuest.
				/// </summary>
				void InitSpawn()
				{
								if (isBossWorld)
								{
												return;
								}
								if (isClanBoss)
								{
												return;
								}

								// Warm-up instances appear at x = 1000, away from the origin, and
								// go straight back to the pool.
								Vector3 spawnPosition = new Vector3(1000f, 0f, 0f);
								string[] poolNames = null;
								if (isEvent)
								{
												poolNames = new string[]
												{
																"EnemyNew", "BullPlayer", "Rock", "Bonus", "BonusMini", "Explosion", "BullEnemy", "EffBossHit", "EffHitBull8", "EffHitBull8Skin1", "EffDie", "EffHitBull7", "EffHitBull10", "EffHitShield", "BullPlayerNew2", "Rocket", "RocketMiniShip", "fireball"
												};
								}
								else
								{
												poolNames = new string[]
												{
																"EnemyNew", "BullPlayer", "Rock", "Bonus", "BonusQuest", "BonusMini", "Explosion", "BullEnemy", "EffBossHit", "EffHitBull8", "EffHitBull8Skin1", "EffDie", "EffHitBull7", "EffHitBull10", "EffHitShield", "BullPlayerNew2", "Rocket", "RocketMiniShip", "fireball"
												};
								}

								for (int i = 0; i < poolNames.Length; i++)
								{
												// PoolUtils looks up each pool by name, so every
												// name in these lists has to match a pool set up in
												// the scene.
												Transform pooled = PoolUtils.Spawn(poolNames[i], spawnPosition, Quaternion.identity);
												PoolUtils.Despawn(pooled, false);
								}
				}

				/// <summary>
				/// Order matters: the first-play flags, pool warm-up and static resets all happen
				/// before LoadLevel, and the level it loads reads that reset state. state becomes
				/// StartGame here and Update turns it into Playing on the next frame.
				/// </summary>
				public virtual void Start()
				{
								if (isEvent && PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_EVENT, 0) == 0)
								{
												PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_EVENT, 1);
								}
								if (isBossWorld && PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_BOSSWORLD, 0) == 0)
								{
												PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_BOSSWORLD, 1);
								}

								if (isTournament && PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_TOURNAMENT, 0) == 0)
								{
												PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_TOURNAMENT, 1);
								}

								if (multiPlayer || fourPvP)
								{
												if (PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_PVP, 0) == 0)
												{
																PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_PVP, 1);
												}
								}

								InitSpawn();
								goldMake = 0;
								goldBossMake = 0;

								// Clears the first ten drop counters, so
								// GAMESTATE.turnDropSpaceShip needs at least ten entries.
								for (int i = 0; i < 10; i++)
								{
												GAMESTATE.turnDropSpaceShip[i] = 0;
								}

								CheckAvaiableMini();

								// A Player must exist in the scene; if none does, the .gameObject
								// access throws.
								player = FindObjectOfType<Player>().gameObject;
								countSave = 0;
								CrossAdsManager.Instance.HideFloatAds();
								if (isTournament)
								{
												AnalysticManager.Instance.PlayMode(ModePlay.Tourmament);
								}

								checkGameOver = false;
								timeGameOver = 0;
								ItemManager.checkDrop = false;
								ItemManager.statusFirstGame = false;

								ItemManager.isPassCampaign = false;
								// First crystal roll of the run. DropCrystal draws a new one after
								// each check.
								percentDrop = UnityEngine.Random.Range(0, 100);
								state = State.StartGame;
								if (TSingleton<GameContext>.Instance.isTutorial)
								{
												AnalysticManager.Instance.SetGameStateProperties(3);
								}
								else
								{
												// Non-tutorial runs report 100 plus the level
												// number. Example: level 7 gives 107. The tutorial
												// reports 3.
												AnalysticManager.Instance.SetGameStateProperties(100 + levelScene);
								}

								LoadLevel();
				}
				/// <summary>
				/// Shows one of two effect objects depending on whether the special run uses a
				/// special skin, then spawns the LevelSpecial prefab chosen by
				/// ItemManager.levelSpecial.
				/// </summary>
				private void LoadSpecialLevel()
				{
								if (ItemManager.isSpecialSkin)
								{
												fxSpecialSkin.SetActive(true);
								}
								else
								{
												fxSpecialMode.SetActive(true);
								}
								var specialLevel = (GameObject)Resources.Load("LevelSpecial" + ItemManager.levelSpecial);
								Instantiate(specialLevel, Vector3.zero, Quaternion.identity);

								AnalysticManager.Instance.PlayMode(ModePlay.SpecialMode);
				}

				/// <summary>
				/// Event levels come from DataEvent/Level plus levelScene and are spawned at the
				/// origin. goldMake is zeroed so event rewards start fresh.
				/// </summary>
				private void LoadEventLevel()
				{
								relifeInlevel = false;

								goldMake = 0;
								var eventLevel = (GameObject)Resources.Load("DataEvent/Level" + levelScene);
								Instantiate(eventLevel, Vector3.zero, Quaternion.identity);
								AnalysticManager.Instance.PlayMode(ModePlay.Event);
				}

				/// <summary>
				/// Drone special levels come from DataDroneSpecial using
				/// ItemManager.levelDroneSpecial, and analytics records them under the Event play
				/// mode.
				/// </summary>
				private void LoadDroneSpecial()
				{
								relifeInlevel = false;

								goldMake = 0;
								var eventLevel = (GameObject)Resources.Load("DataDroneSpecial/Level" + ItemManager.levelDroneSpecial);
								Instantiate(eventLevel, Vector3.zero, Quaternion.identity);
								AnalysticManager.Instance.PlayMode(ModePlay.Event);
				}

				public GameObject[] levelPrefabs;
				/// <summary>
				/// Builds the boss level id. A non-empty debug override replaces the whole id.
				/// Otherwise it is LevelBoss + levelScene, an optional old suffix from the debug
				/// toggle, a dash and the boss difficulty. Example: level 8, difficulty 2 gives
				/// LevelBoss8-2, or LevelBoss8old-2 with the toggle on. If Resources has no such
				/// prefab, it is fetched from one of two asset bundles chosen by levelScene &lt;=
				/// 80, and that path finishes in a callback.
				/// </summary>
				private void LoadBossLevel()
				{
								relifeInlevel = false;
								var levelId = MGDebugHotkey.instance != null && MGDebugHotkey.instance.txtBossIdOverride != null && !string.IsNullOrEmpty(MGDebugHotkey.instance.txtBossIdOverride.text) ? MGDebugHotkey.instance.txtBossIdOverride.text : "LevelBoss" + levelScene + (MGDebugHotkey.instance != null && MGDebugHotkey.instance.tglUseOldBoss != null && MGDebugHotkey.instance.tglUseOldBoss.isOn ? "old" : string.Empty) + "-" + difficultLevelBoss;
								var res = (GameObject)Resources.Load("DataBossCampaign/" + levelId);
								if (res == null)
								{
												MGLoadBundle.instance.GetPrefab(levelScene <= 80 ? "levelboss1plus" : "levelboss84plus", levelId, (go) =>
												{
																_LoadBossLevel(go);
												}, levelScene <= 80);
								}
								else
								{
												_LoadBossLevel(res);
								}
				}

				/// <summary>
				/// The boss prefab goes to LevelManager's load handler rather than being spawned
				/// here. The analytics call runs only once a prefab is available, which may be
				/// after the bundle callback.
				/// </summary>
				void _LoadBossLevel(GameObject prefab)
				{
								SingletonGame<LevelManager>.Instance._HandleLoadLevel(prefab.name, true, prefab);
								AnalysticManager.Instance.PlayMode(ModePlay.BossMode);
				}



				/// <summary>
				/// Shows the clan boss and sets its HP from the summed starting HP array and the
				/// current HP held in GAMESTATE.clanBoss.
				/// </summary>
				private void LoadClanBoss()
				{
								clanBoss.SetActive(true);
								clanBossController.Multi_SetBossHP(DungRequestBehaviour.Instance.SumLongArray(GAMESTATE.clanBoss.startHp), GAMESTATE.clanBoss.currHp);
				}

				/// <summary>
				/// bossType 0 turns on boss1; any other value turns on boss2. Exactly one of the
				/// two is left active.
				/// </summary>
				private void LoadBossWorld()
				{
								if (GAMESTATE.bossWorld.bossType == 0)
								{
												boss1.SetActive(true);
												boss2.SetActive(false);
								}
								else
								{
												boss1.SetActive(false);
												boss2.SetActive(true);
								}
				}

				/// <summary>
				/// relifeInlevel is reset before the tutorial check, so the tutorial skips the
				/// prefab load but still clears it. The prefab name is Level plus levelScene, with
				/// the same bundle fallback as boss levels.
				/// </summary>
				void LoadCampainLevel()
				{
								relifeInlevel = false;
								if (TSingleton<GameContext>.Instance.isTutorial)
								{
												return;
								}
								var levelId = "Level" + levelScene;
								var res = (GameObject)Resources.Load(levelId);
								if (res == null)
								{
												MGLoadBundle.instance.GetPrefab(levelScene <= 80 ? "levelboss1plus" : "levelboss84plus", levelId, (go) =>
												{
																_LoadCampainLevel(go);
												}, levelScene <= 80);
								}
								else
								{
												_LoadCampainLevel(res);
								}
				}

				void _LoadCampainLevel(GameObject prefab)
				{
								Instantiate(prefab, Vector3.zero, Quaternion.identity);
								AnalysticManager.Instance.PlayMode(ModePlay.Camgpaign);
				}

				/// <summary>
				/// Picks one loader by priority. Any MGBossTest instance stops all loading. Special
				/// mode beats every scene flag. Boss campaign comes next. For non-endless scenes
				/// the order is event, world boss, clan boss, then campaign. The endless branch
				/// also covers tournaments. The trap manager is switched on for drone specials,
				/// events and campaign levels from 149 up.
				/// </summary>
				void LoadLevel()
				{

								if (MGBossTest.instance != null)
								{
												return;
								}

								if (ItemManager.isSpecialMode)
								{
												if (ItemManager.isSpecialDrone)
												{
																trapManager.gameObject.SetActive(true);
																LoadDroneSpecial();
												}
												else
												{
																LoadSpecialLevel();
												}
								}
								else if (bossCampaign)
								{
												LoadBossLevel();
								}
								else if (!endless)
								{
												if (isEvent)
												{
																LoadEventLevel();
																trapManager.gameObject.SetActive(true);
												}
												else if (isBossWorld)
												{
																LoadBossWorld();
												}
												else if (isClanBoss)
												{
																LoadClanBoss();
												}
												else
												{
																if (levelScene >= 149)
																{
																				trapManager.gameObject.SetActive(true);
																}
																LoadCampainLevel();
												}
								}
								else
								{
												if (isTournament)
												{
																// Each tournament entry counts toward achievements
																// and the daily PvP quest and always starts with 3
																// lives, skipping any saved endless run.
																AchivermentManager.timeJoinTournament++;
																AchivermentManager.Instance.UpdateData();
																DailyQuestManager.UpdateData(1, TypeDailyQuest.PVP, 24);
																endlessLife = 3;
												}
												else if (PlayerPrefs.GetInt("SaveGameNew") == 0)
												{
																endlessLife = 3;
																countSave = 0;
												}
												else
												{
																endlessLife = PlayerPrefs.GetInt("SaveLife", 0);
																countSave = PlayerPrefs.GetInt("CountSaveMe", 0);
												}
												groupLife.UpdateLife(endlessLife);
												// The endless level itself loads after a one second
												// wait, through LoadEndlessLevel.
												StartCoroutine(LoadEndlessLevel(1f));

												AnalysticManager.Instance.PlayMode(ModePlay.EndLess);
								}
				}

				/// <summary>
				/// Counts the drones, from 1 to SyncDataUtil.MAX_DRONE, for which GetMiniShip
				/// returns 1.
				/// </summary>
				void CheckAvaiableMini()
				{
								ItemManager.countAvaiableMini = 0;
								for (int i = 1; i <= SyncDataUtil.MAX_DRONE; i++)
								{
												if (ItemManager.Instance.GetMiniShip(i) == 1)
												{
																ItemManager.countAvaiableMini += 1;
												}
								}
				}
				/// <summary>
				/// When a pause dialog is found, the game is unpaused and volume restored, the
				/// dialog hidden, and the handler runs again from the hide callback. On that second
				/// run the StartReward branch can go ahead. Only StartReward is handled; other
				/// event states do nothing.
				/// </summary>
				void OnTournamentEvent(EventFireState tstate)
				{
								var dlg = FindObjectOfType<UIPause>();
								if (dlg != null)
								{
												Time.timeScale = 1f;
												ItemManager.isPause = false;
												AudioListener.volume = SoundManager.MAX_VOLUME;

												SingletonPopup<UIPause>.Instance.Hide(() =>
												{
																OnTournamentEvent(tstate);
												});
								}
								else if (tstate == EventFireState.StartReward)
								{
												// end tournament
												var txt = Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.txt_tournament_end);
												// The tournament result is sent on every
												// StartReward, whether the player is alive or dead.
												SendEndGameTournament();
												// Alive: the player object is switched off and a
												// confirm dialog leads to the Tournament scene. The
												// endEvent check keeps the dialog from being shown
												// twice.
												if (!Player.Instance.IsDeath)
												{
																if (!endEvent)
																{
																				endEvent = true;
																				PlayerController.Instance.gameObject.SetActive(false);
																				showEndTournament = true;
																				SingletonPopup<DialogConfirm>.Instance.Show(txt, null, () =>
															{
																			Singleton<WaitScene>.Instance.LoadScene("Tournament");
															});
																}

												}
												else
												{
																// Dead: whichever of the save-me or endless dialog
																// is open is closed and replaced by the same
																// confirm. If neither is open, no dialog is shown
																// here.
																if (UIGameplay.instance.dialogSaveMe.activeInHierarchy)
																{
																				UIGameplay.instance.HideSaveMe();
																				showEndTournament = true;
																				SingletonPopup<DialogConfirm>.Instance.Show(txt, null, () =>
															{
																			Singleton<WaitScene>.Instance.LoadScene("Tournament");
															});
																}
																else if (UIGameplay.instance.dialogEndless.activeInHierarchy)
																{
																				UIGameplay.instance.dialogEndless.SetActive(false);
																				showEndTournament = true;
																				SingletonPopup<DialogConfirm>.Instance.Show(txt, null, () =>
															{
																			Singleton<WaitScene>.Instance.LoadScene("Tournament");
															});
																}
																else
																{
																				// Player die by enemy
																}
												}
												// Set on every StartReward path, so ShowEndLess and
												// the end dialogs do not run again for this
												// tournament.
												endEvent = true;
								}
				}


				/// <summary>
				/// Starts the endless level once the delay has passed. A tournament or a new run
				/// calls StartEndless. A saved run first restores its state, then clears
				/// SaveGameNew so the save is used once, then resumes with StartLastEndless.
				/// </summary>
				IEnumerator LoadEndlessLevel(float delay)
				{
								yield return new WaitForSeconds(delay);
								difficultLevelCampaign = 0;

								if (isTournament)
								{
												relifeInlevel = false;
												SingletonGame<LevelManager>.Instance.StartEndless();
								}
								else if (PlayerPrefs.GetInt("SaveGameNew") == 0)
								{
												// A stored ship type of 9 sets the
												// GAMESTATE.STATE_GUN10_ENDLESS flag before a fresh
												// endless start.
												if (PlayerPrefs.GetInt("SaveTypeShip", 0) == 9)
												{
																PlayerPrefs.SetInt(GAMESTATE.STATE_GUN10_ENDLESS, 1);
												}
												SingletonGame<LevelManager>.Instance.StartEndless();
								}
								else
								{
												UpdateSaveEndlessState();
												PlayerPrefs.SetInt("SaveGameNew", 0);
												SingletonGame<LevelManager>.Instance.StartLastEndless();
								}
				}

				/// <summary>
				/// Reapplies a saved endless run: lives, ship and power (only when startShip is 0),
				/// the power text, and the saved item flags. Item flags are only ever turned on
				/// here, never off.
				/// </summary>
				private void UpdateSaveEndlessState()
				{
								Debug.LogError("UpdateSaveEndlessState");
								if (!isTournament && PlayerPrefs.GetInt("SaveGameNew") != 0)
								{
												endlessLife = PlayerPrefs.GetInt("SaveLife", 0);
												groupLife.UpdateLife(endlessLife);
												if (startShip == 0)
												{
																Player.Instance.SetShip(PlayerPrefs.GetInt("SaveTypeShip", 0), PlayerPrefs.GetInt("SavePower", 0));
												}
												if (SingletonGame<PowerController>.Instance != null)
												{
																SingletonGame<PowerController>.Instance.UpdateText();
												}
												if (PlayerPrefs.GetInt("ActiveItemBoom", 0) == 1)
												{
																ItemManager.activeBoom = true;
												}
												if (PlayerPrefs.GetInt("ActiveItemInvi", 0) == 1)
												{
																ItemManager.activeInvi = true;
												}
												if (PlayerPrefs.GetInt("ActiveLife", 0) == 1)
												{
																ItemManager.life = true;
												}
								}
				}

				/// <summary>
				/// Returns 1 when no Player object exists, and otherwise the player's current
				/// power.
				/// </summary>
				public int GetLevelBullPlayer()
				{
								if (FindObjectOfType<Player>() == null)
								{
												return 1;
								}
								return Player.Instance.GetPower();
				}

				/// <summary>
				/// Brings the player back after a save-me. It restores the UI, music and Playing
				/// state, sets endless lives to 1, resumes the timer that GameOver paused, and
				/// clears checkDelay and checkGameOver so a later death goes through GameOver
				/// again.
				/// </summary>
				public void Relife()
				{
								uiGameplayController.ShowUiObj();
								uiGameplayController.PlayMusicBackground();
								state = State.Playing;
								player.SetActive(true);
								Player.Instance.Relife();
								if (endless)
								{
												endlessLife = 1;
												groupLife.UpdateLife(endlessLife);
								}
								relifeInlevel = true;
								UbhSingletonMonoBehavior<UbhTimer>.Instance.Resume();

								checkDelay = false;
								checkGameOver = false;
				}

				public void EndRelife()
				{
				}




				/// <summary>
				/// Writes a resumable endless run, but only when GetGameMode reports Endless, so
				/// tournaments never save. The highest wave is stored as current wave - 1 (wave 12
				/// stores 11). Setting SaveGameNew to 1 is what makes LoadLevel and
				/// LoadEndlessLevel resume instead of starting fresh.
				/// </summary>
				public void SaveEndless()
				{
								if (FindObjectOfType<Player>() == null)
								{
												return;
								}

								if (GetGameMode() == GamePlayMode.Endless)
								{
												// Invincibility is switched off before saving, so a
												// resumed run does not start invincible.
												if (ItemManager.isInvi)
												{
																ItemManager.isInvi = false;
												}

												EndlessLevelGenerator.SaveHighestWave(SingletonGame<LevelManager>.Instance.GetWave() - 1);
												EndlessLevelGenerator.Instance.SaveEndless();

												PlayerPrefs.SetInt("SaveNumOfWave", SingletonGame<LevelManager>.Instance.GetNumOfWave());
												PlayerPrefs.SetInt("SavePower", Player.Instance.GetPower());

												SaveLife();

												PlayerPrefs.SetInt("SaveTypeShip", Player.Instance.GetTypeShip());
												PlayerPrefs.SetInt("SaveGameNew", 1);
												PlayerPrefs.SetInt("ActiveItemBoom", (ItemManager.activeBoom) ? 1 : 0);
												PlayerPrefs.SetInt("ActiveItemInvi", (ItemManager.activeInvi) ? 1 : 0);
												PlayerPrefs.SetInt("ActiveLife", (ItemManager.life) ? 1 : 0);
								}
				}

				/// <summary>
				/// Decreases endlessLife with no lower limit.
				/// </summary>
				public void LoseLife()
				{
								endlessLife--;
				}

				/// <summary>
				/// Flags are checked in a fixed order, so the first match wins. Example: endless
				/// with isTournament set reports Tournament; bossCampaign with fourPvP reports PVP.
				/// Anything not matched, including a scene with no flags set, counts as Campaign.
				/// </summary>
				public GamePlayMode GetGameMode()
				{
								if (fourPvP || multiPlayer)
												return GamePlayMode.PVP;
								if (bossCampaign)
												return GamePlayMode.BossCampaign;
								if (isEvent)
												return GamePlayMode.Event;
								if (isTournament)
												return GamePlayMode.Tournament;
								if (isBossWorld)
												return GamePlayMode.BossWorld;
								if (isClanBoss)
												return GamePlayMode.ClanBoss;
								if (endless && (!fourPvP && !multiPlayer) && !bossCampaign && !isEvent && !isTournament)
												return GamePlayMode.Endless;
								return GamePlayMode.Campaign;
				}

				/// <summary>
				/// Shows the current lives when the life display exists, then stores lives and
				/// revive count for a later resume.
				/// </summary>
				public void SaveLife()
				{
								if (groupLife != null)
								{
												groupLife.UpdateLife(endlessLife);
								}

								PlayerPrefs.SetInt("SaveLife", endlessLife);
								PlayerPrefs.SetInt("CountSaveMe", countSave);
				}

				/// <summary>
				/// Checks run in this order every frame. WaitWin counts up to 4.2 seconds before
				/// Win runs, and at 2.8 seconds it moves countMove from 2 to 3. GameOver is called
				/// on every frame in that state and relies on checkDelay. Each PvP outcome starts
				/// one result coroutine; all but the two-player win also pause the timer.
				/// </summary>
				public virtual void Update()
				{
								if (checkGameOver)
								{
												timeGameOver += Time.deltaTime;
								}

								if (state == State.StartGame)
								{
												state = State.Playing;
								}

								if (state == State.WaitWin)
								{
												sec += Time.deltaTime;

												if (sec >= 2.8f && countMove == 2)
												{
																countMove++;
												}

												if (sec >= 4.2f)
												{
																state = State.Win;
																Win();
																sec = 0;
												}
								}

								if (state == State.GameOver)
								{
												GameOver();
								}

								if (state == State.WinMulti && !checkDelay)
								{
												checkDelay = true;
												StartCoroutine(ShowVictoryPVP2Player(2));
								}

								if (state == State.LoseMulti && !checkDelay)
								{
												checkDelay = true;
												UbhSingletonMonoBehavior<UbhTimer>.Instance.Pause();
												StartCoroutine(ShowDefeatPVP2Player(2));
								}

								if (state == State.Win4Pvp && !checkDelay)
								{
												checkDelay = true;

												UbhSingletonMonoBehavior<UbhTimer>.Instance.Pause();
												StartCoroutine(ShowVictoryPVP4Player(2));
								}

								if (state == State.Lose4PvP && !checkDelay)
								{
												checkDelay = true;

												UbhSingletonMonoBehavior<UbhTimer>.Instance.Pause();
												StartCoroutine(ShowDefeatPvP4Player(2));
								}

								// In world boss mode, time runs out once timeController.timebonus
								// reaches 600.
								if (isBossWorld && timeController.timebonus >= 600)
								{
												OutOfTime();
								}
				}

				/// <summary>
				/// Runs once per checkDelay cycle. It hides the pause button and moves the player
				/// up to local Y 1500 over two seconds, then shows the out-of-time dialog when the
				/// move completes.
				/// </summary>
				void OutOfTime()
				{
								if (!checkDelay)
								{
												Time.timeScale = 1f;
												uiGameplayController.btnPause.gameObject.SetActive(false);
												checkDelay = true;
												Player.Instance.gameObject.transform.DOLocalMoveY(1500, 2).SetEase(Ease.InQuad).OnComplete(ShowOutOfTime);
								}
				}

				/// <summary>
				/// The dialog's active state stops a second show. Time scale is forced to 1 so the
				/// dialog's own timing runs.
				/// </summary>
				void ShowOutOfTime()
				{
								if (!uiGameplayController.dialogOutOfTime.activeInHierarchy)
								{
												Time.timeScale = 1f;
												uiGameplayController.HideUiObj();
												uiGameplayController.dialogOutOfTime.SetActive(true);
								}
				}

				/// <summary>
				/// Gated by checkDelay so ShowWin runs once even if Update reaches Win again.
				/// </summary>
				void Win()
				{
								if (!checkDelay)
								{
												Time.timeScale = 1f;
												uiGameplayController.btnPause.gameObject.SetActive(false);
												ShowWin();
												checkDelay = true;
								}
				}

				/// <summary>
				/// The campaign reward is 10 times larger when secondTime is set, which ShowWin
				/// uses for replays. Every fourth level also records the boss level and works out a
				/// boss reward. x2Gold doubles both amounts; only without it does
				/// Golden_Subscription scale them by 1.2, rounded down (250 becomes 500 or 300).
				/// The tutorial then forces goldMake to 1000. Only goldMake is handed to ShowGold
				/// here.
				/// </summary>
				void RewardGold(bool secondTime = false)
				{
								var rewardManager = new EndGameGoldManager();

								var mul = secondTime ? 10 : 1;
								goldMake = rewardManager.TotalCampainGoldReward(levelScene, difficultLevelCampaign, mul, ItemManager.vip);

								if (levelScene % 4 == 0)
								{
												PlayerPrefs.SetInt("LevelBoss", (levelScene));
												DecodeData.Set(GAMESTATE.LEVEL_BOSS, levelScene);
												ItemManager.Instance.UpdateValueBoss();
												goldBossMake = rewardManager.CampainGoldBossReward(levelScene, difficultLevelCampaign, mul, ItemManager.vip);
								}

								if (PlayerPrefs.GetInt("x2Gold") == 1)
								{
												goldBossMake = 2 * goldBossMake;
												goldMake = 2 * goldMake;
								}
								else if (PlayerPrefs.GetInt("Golden_Subscription") == 1)
								{
												goldBossMake = (int)(goldBossMake * 1.2f);
												goldMake = (int)(goldMake * 1.2f);
								}

								if (TSingleton<GameContext>.Instance.isTutorial)
								{
												goldMake = 1000;
								}
								StartCoroutine(ShowGold(goldMake, CollectGold.Campaign));
				}

				/// <summary>
				/// Notifies the difficulty controller, starts the push permission request and the
				/// interstitial timer once the player reaches the set levels, and logs a level 10
				/// event for a plain campaign run. Special modes open their own result dialog.
				/// Every other mode uses the win dialog, whose active state keeps the rest from
				/// running twice.
				/// </summary>
				public void ShowWin()
				{
								if (IsAffectDiffiult())
								{
												TSingleton<LevelDifficultController>.Instance.Win();
								}

								if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= 3 && PlayerPrefs.GetInt("PushPermission", 0) == 0)
								{
												PlayerPrefs.SetInt("PushPermission", 1);
												Notification.Instance.ReciveMessage();
								}

								if (DecodeData.Get(GAMESTATE.LEVEL, 0) >= TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.start_spam_level_inter) && PlayerPrefs.GetInt("StartCountSpamInter", 0) == 0)
								{
												PlayerPrefs.SetInt("StartCountSpamInter", 1);
												Singleton<ItemManager>.Instance.StartTimeSpamInter();
								}

								if (levelScene == 10 && !bossCampaign && !isEvent && !isTournament && !endless && !fourPvP && !multiPlayer && PlayerPrefs.GetInt("eventFire", 0) == 0 && !isBossWorld && !isClanBoss)
								{
												FirebaseAnalytics.LogEvent("Campaign_PassLevel_10");
								}

								if (ItemManager.isSpecialMode)
								{
												isWinSpecialMode = true;
												if (ItemManager.isSpecialDrone)
												{
																UIGameplay.instance.dialogSpecialDroneResult.SetActive(true);
												}
												else
												{
																UIGameplay.instance.dialogSpecialResult.SetActive(true);
												}
								}
								else if (!uiGameplayController.dialogWin.activeInHierarchy)
								{


												Time.timeScale = 1;
												uiGameplayController.HideUiObj();



												if (!bossCampaign)
												{

																// Event levels 1 to 19 pay 10 times their coin
																// factor and unlock the next level. Level 20 marks
																// the event fully passed. After a revive, level 20
																// pays the same amount minus the goldMake already
																// recorded in this run.
																if (isEvent)
																{
																				{
																								if (levelScene != 20)
																								{
																												goldMake = (10 * eventCoinPerWave[levelScene - 1]);
																												DecodeData.Set("Level" + GAMESTATE.nameEvent, levelScene + 1);
																								}
																								else
																								{
																												if (PlayerPrefs.GetInt("PassAll" + GAMESTATE.nameEvent, 0) == 0)
																												{
																																PlayerPrefs.SetInt("PassAll" + GAMESTATE.nameEvent, 1);
																												}
																												if (!relifeInlevel)
																												{
																																goldMake = (10 * eventCoinPerWave[levelScene - 1]);
																												}
																												else
																												{
																																goldMake = (10 * eventCoinPerWave[levelScene - 1]) - goldMake;
																												}
																								}
																				}

																				ItemManager.statusFirstGame = true;
																				ItemManager.startShip = 0;
																				ItemManager.activeBoom = false;
																				ItemManager.activeInvi = false;
																				ItemManager.life = false;

																}
																else if (isBossWorld)
																{
																				ItemManager.startShip = 0;
																				ItemManager.activeBoom = false;
																				ItemManager.activeInvi = false;
																				ItemManager.life = false;
																}
																else if (isClanBoss)
																{
																				ItemManager.startShip = 0;
																				ItemManager.activeBoom = false;
																				ItemManager.activeInvi = false;
																				ItemManager.life = false;
																}
																else
																{
																				// The first win on a boss level at a given
																				// difficulty is stored under a WinBoss key built
																				// from level and difficulty, and firstWinLevelBoss
																				// is set.
																				if (levelScene % 4 == 0 && PlayerPrefs.GetInt("WinBoss" + levelScene + difficultLevelCampaign, 0) == 0)
																				{
																								PlayerPrefs.SetInt("WinBoss" + levelScene + difficultLevelCampaign, 1);
																								firstWinLevelBoss = true;
																				}

																				// A first clear of the frontier level below
																				// MAX_LEVEL marks it passed, pays the normal reward
																				// and updates achievements and analytics.
																				if (levelScene == DecodeData.Get(GAMESTATE.LEVEL, 1) && levelScene < SyncDataUtil.MAX_LEVEL)
																				{
																								DecodeData.Set(GAMESTATE.PASS_CAMPAIGN + levelScene, 1);
																								AnalysticManager.Instance.SetLevelProperties();
																								ItemManager.statusFirstGame = true;
																								RewardGold();
																								if (levelScene < SyncDataUtil.MAX_LEVEL && !bossCampaign && !TSingleton<GameContext>.Instance.isTutorial)
																								{
																												AchivermentManager.levelPassCampaignMode++;
																												AchivermentManager.Instance.UpdateData();

																												if (levelScene == 10)
																												{
																																FirebaseAnalytics.LogEvent("Campaign_WIN_LV_" + levelScene + "_" + difficultLevelCampaign, "Android:" + levelScene, (string)null);
																												}
																												AnalysticManager.Instance.WinCamPaign((LevelCaimpaign)difficultLevelCampaign, levelScene, PlayerController.Instance.typeBull);

																												// LevelStuck holds the level the player is stuck on.
																												// Its first win reports how many attempts TotalTurn
																												// counted, resets that count and moves LevelStuck
																												// forward.
																												if (PlayerPrefs.GetInt("LevelStuck", 1) == levelScene)
																												{
																																int curVal = PlayerPrefs.GetInt("TotalTurn", 0);
																																PlayerPrefs.SetInt("TotalTurn", 0);
																																AnalysticManager.Instance.FirstTimeLevelWin(levelScene, curVal);
																																PlayerPrefs.SetInt("LevelStuck", PlayerPrefs.GetInt("LevelStuck", 1) + 1);
																												}

																												GAMESTATE.lastLoseLevel = 0;

																												Dictionary<string, object> param = new Dictionary<string, object>();
																												param["fb_content_id"] = "Campaign";
																												param["fb_level"] = AchivermentManager.levelPassCampaignMode;
																												SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_level_achieved", 1,
																																param);
																								}
																								ItemManager.isPassCampaign = true;
																				}
																				else
																				{

																								// Replay: when the stored pass value for this level
																								// equals the current difficulty, the next difficulty
																								// is unlocked (at most 3) and the normal reward
																								// paid. Otherwise the tenfold replay reward is paid.
																								// Example: stored 1, playing difficulty 1, stores 2.
																								// A missing value reads as 1.
																								if (DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + levelScene, 1) == difficultLevelCampaign)
																								{
																												int newValue = difficultLevelCampaign + 1;
																												if (newValue > 3)
																												{
																																newValue = 3;
																												}
																												DecodeData.Set(GAMESTATE.PASS_CAMPAIGN + levelScene, newValue);
																												RewardGold();
																								}
																								else
																								{
																												RewardGold(true);
																												// Level 0 is the trial. It ends through EndTrial and
																												// returns before the win dialog is shown.
																												if (levelScene == 0)
																												{
																																StartCoroutine(EndTrial());
																																ItemManager.startShip = 0;
																																return;
																												}

																								}
																								if (levelScene == 10)
																								{
																												FirebaseAnalytics.LogEvent("Campaign_WIN_LV_" + levelScene + "_" + difficultLevelCampaign, "Android:" + levelScene, (string)null);
																								}
																								AnalysticManager.Instance.WinCamPaign((LevelCaimpaign)difficultLevelCampaign, levelScene, PlayerController.Instance.typeBull);
																								GAMESTATE.lastLoseLevel = 0;
																				}

																				ItemManager.startShip = 0;
																				ItemManager.activeBoom = false;
																				ItemManager.activeInvi = false;
																				ItemManager.life = false;
																				// Campaign gold goes into DailyTaskManager's first
																				// argument. Endless uses the second and PvP the
																				// fourth.
																				DailyTaskManager.UpdateData(goldMake, 0, 0, 0);
																}
												}
												// Reached by every non-special win, boss campaign
												// included, which skips all the reward code above.
												uiGameplayController.fxWin.SetActive(true);
												uiGameplayController.dialogWin.SetActive(true);
								}


				}
				/// <summary>
				/// The currency is credited at once, before the one second wait, and nothing
				/// follows the wait.
				/// </summary>
				IEnumerator ShowGold(int goldUp, CollectGold collectGold)
				{
								Singleton<GoldInapp>.Instance.UpdateGold(goldUp, collectGold);
								yield return new WaitForSeconds(1);
				}
				/// <summary>
				/// After 1.5 seconds, reloads the active skin of all ten ships from the SkinActive
				/// keys. Then it goes to the Event scene if the trial came from an event try-now,
				/// and to Upgrade otherwise.
				/// </summary>
				IEnumerator EndTrial()
				{
								yield return new WaitForSeconds(1.5f);
								countMove = 1;
								ItemManager.indexSkinSpaceship1 = PlayerPrefs.GetInt("SkinActive" + 1, 0);
								ItemManager.indexSkinSpaceship2 = PlayerPrefs.GetInt("SkinActive" + 2, 0);
								ItemManager.indexSkinSpaceship3 = PlayerPrefs.GetInt("SkinActive" + 3, 0);
								ItemManager.indexSkinSpaceship4 = PlayerPrefs.GetInt("SkinActive" + 4, 0);
								ItemManager.indexSkinSpaceship5 = PlayerPrefs.GetInt("SkinActive" + 5, 0);
								ItemManager.indexSkinSpaceship6 = PlayerPrefs.GetInt("SkinActive" + 6, 0);
								ItemManager.indexSkinSpaceship7 = PlayerPrefs.GetInt("SkinActive" + 7, 0);
								ItemManager.indexSkinSpaceship8 = PlayerPrefs.GetInt("SkinActive" + 8, 0);
								ItemManager.indexSkinSpaceship9 = PlayerPrefs.GetInt("SkinActive" + 9, 0);
								ItemManager.indexSkinSpaceship10 = PlayerPrefs.GetInt("SkinActive" + 10, 0);

								CrossAdsManager.Instance.HideFloatAds();
								if (ItemManager.isTryNowEvent)
								{
												Singleton<WaitScene>.Instance.LoadScene("Event");
												ItemManager.typeActiveBomb = 0;
												ItemManager.activeBoom = false;
												ItemManager.isTryNowEvent = false;
								}
								else
								{
												Singleton<WaitScene>.Instance.LoadScene("Upgrade");
								}
				}

				/// <summary>
				/// Shows the gold gain popup after a tenth of a second.
				/// </summary>
				IEnumerator GoldUp(int gold)
				{
								yield return new WaitForSeconds(0.1f);
								Singleton<GoldInapp>.Instance.ShowGoldUp(gold);
				}

				/// <summary>
				/// Recursive sum 1 + 2 + ... + n, so n = 4 gives 10 and any n of 0 or less gives 0.
				/// Recursion depth grows with n.
				/// </summary>
				int GetSumDown(int n)
				{
								if (n <= 0)
								{
												return 0;
								}
								return GetSumDown(n - 1) + n;
				}

				/// <summary>
				/// Builds a minutes:seconds string from timebonus divided by 60 and its remainder,
				/// each part prefixed with 0 when below 10. The result goes to the server only when
				/// the hack check passes; checkUpdate is set to true either in the send callback or
				/// at once. Local best-wave records are updated in both cases.
				/// </summary>
				void SendEndGameTournament()
				{
								var timePlay = (Singleton<TimeController>.Instance.timebonus / 60 < 10 ? "0" + Singleton<TimeController>.Instance.timebonus / 60 : Singleton<TimeController>.Instance.timebonus / 60 + "") + ":" + (Singleton<TimeController>.Instance.timebonus % 60 < 10 ? "0" + Singleton<TimeController>.Instance.timebonus % 60 : Singleton<TimeController>.Instance.timebonus % 60 + "");
								HackChecker.instance.CheckTournamentResult(SingletonGame<LevelManager>.Instance.GetWave());
								if (!HackChecker.isHacker)
								{
												TournamentHandler.Instance.SendUserMatchInfo(SingletonGame<LevelManager>.Instance.GetWave(), timePlay, () =>
											{
															TournamentHandler.Instance.checkUpdate = true;
											});
								}
								else
								{
												TournamentHandler.Instance.checkUpdate = true;
								}

								if (SingletonGame<LevelManager>.Instance.GetWave() > PlayerPrefs.GetInt("HighWaveTournament", 0))
								{
												PlayerPrefs.SetInt("HighWaveTournament", SingletonGame<LevelManager>.Instance.GetWave());
								}
								if (SingletonGame<LevelManager>.Instance.GetWave() > PlayerPrefs.GetInt("HighWaveCurrentTournament", 0))
								{
												PlayerPrefs.SetInt("HighWaveCurrentTournament", SingletonGame<LevelManager>.Instance.GetWave());
								}
				}

				/// <summary>
				/// Opens the endless defeat dialog once. A tournament sends its result. A normal
				/// endless run drops the resume save, pays the endless reward, records wave - 1 as
				/// the best wave and counts the play.
				/// </summary>
				public void ShowEndLess()
				{
								if (isTournament && endEvent)
								{
												return;
								}
								if (!uiGameplayController.dialogEndless.activeInHierarchy)
								{
												Time.timeScale = 1;
												checkGameOver = true;
												// Set to false before the result is sent;
												// SendEndGameTournament sets it back to true.
												TournamentHandler.Instance.checkUpdate = false;
												if (isTournament)
												{
																if (!endEvent)
																{
																				SendEndGameTournament();
																}
																uiGameplayController.dialogEndless.SetActive(true);
																uiGameplayController.HideUiObj();
												}
												else
												{
																uiGameplayController.HideUiObj();
																// Clears the resume flag so a run that has ended is
																// not offered again on the next endless start.
																PlayerPrefs.SetInt("SaveGameNew", 0);
																RewardGoldEndless();

																uiGameplayController.dialogEndless.SetActive(true);

																EndlessLevelGenerator.SaveHighestWave(SingletonGame<LevelManager>.Instance.GetWave() - 1);
																AchivermentManager.timesPlayEndless++;
																AchivermentManager.Instance.UpdateData();
																uiGameplayController.dialogEndless.SetActive(true);
												}


								}

				}

				/// <summary>
				/// Endless gold is based on the reached wave and the bosses passed. x2Gold doubles
				/// it; the subscription bonus is not applied in this mode. Only goldMake is
				/// credited.
				/// </summary>
				void RewardGoldEndless()
				{
								EndGameGoldManager rewardManager = new EndGameGoldManager();

								ArrayList passedBosses = Singleton<EndlessLevelGenerator>.Instance.PassedBosses;
								int endlessWave = SingletonGame<LevelManager>.Instance.GetWave();

								goldMake = rewardManager.TotalEndlessGoldReward(endlessWave, passedBosses);

								goldBossMake = rewardManager.EndlessGoldBossReward(passedBosses);

								if (PlayerPrefs.GetInt("x2Gold") == 1)
								{
												goldBossMake = 2 * goldBossMake;
												goldMake = 2 * goldMake;
								}

								StartCoroutine(ShowGold(goldMake, CollectGold.Endless));
								DailyTaskManager.UpdateData(0, goldMake, 0, 0);
								AnalysticManager.Instance.EndLess(SingletonGame<LevelManager>.Instance.GetWave());

				}


				/// <summary>
				/// True only for difficulty 0 on the player's current frontier level in plain
				/// campaign mode, the only case passed to LevelDifficultController.
				/// </summary>
				public bool IsAffectDiffiult()
				{
								if (difficultLevelCampaign == 0 && levelScene == DecodeData.Get(GAMESTATE.LEVEL, 0) && GetGameMode() == GamePlayMode.Campaign)
								{
												return true;
								}
								return false;
				}

				/// <summary>
				/// Special modes reuse their result dialog with isWinSpecialMode false. Every other
				/// mode zeroes goldMake, pays for the waves cleared so far and opens the lose
				/// dialog, whose active state stops a second run.
				/// </summary>
				public void ShowLose()
				{
								if (IsAffectDiffiult())
								{
												TSingleton<LevelDifficultController>.Instance.Lose();
								}

								if (ItemManager.isSpecialMode)
								{
												isWinSpecialMode = false;
												if (ItemManager.isSpecialDrone)
												{
																UIGameplay.instance.dialogSpecialDroneResult.SetActive(true);
												}
												else
												{
																UIGameplay.instance.dialogSpecialResult.SetActive(true);
												}
								}
								else if (!UIGameplay.instance.dialogLose.activeInHierarchy)
								{
												goldMake = 0;
												Time.timeScale = 1;
												checkGameOver = true;
												UIGameplay.instance.HideUiObj();
												if (!bossCampaign)
												{
																if (isEvent)
																{
																				if (!relifeInlevel)
																				{
																								// A lost event pays the level's coin factor for each
																								// wave completed. Example: level 5 (factor 2) lost
																								// on wave 6 pays 10.
																								goldMake = (SingletonGame<LevelManager>.Instance.GetWave() - 1) * eventCoinPerWave[levelScene - 1];
																				}
																				else
																				{
																								goldMake = ((SingletonGame<LevelManager>.Instance.GetWave() - 1) * eventCoinPerWave[levelScene - 1]) - goldMake;
																				}

																				ItemManager.statusFirstGame = true;
																				ItemManager.startShip = 0;
																				ItemManager.activeBoom = false;
																				ItemManager.activeInvi = false;
																				ItemManager.life = false;
																}
																else if (isBossWorld)
																{
																				ItemManager.statusFirstGame = true;
																				ItemManager.startShip = 0;
																				ItemManager.activeBoom = false;
																				ItemManager.activeInvi = false;
																				ItemManager.life = false;
																}
																else if (isClanBoss)
																{
																				ItemManager.statusFirstGame = true;
																				ItemManager.startShip = 0;
																				ItemManager.activeBoom = false;
																				ItemManager.activeInvi = false;
																				ItemManager.life = false;
																}
																else
																{
																				// On a boss level, reaching wave 10 (or wave 9 on
																				// level 4) before losing still records it as the
																				// highest boss level when that is higher than
																				// ItemManager.lvBoss.
																				if (levelScene % 4 == 0)
																				{
																								if (SingletonGame<LevelManager>.Instance.GetWave() == 10 || (SingletonGame<LevelManager>.Instance.GetWave() == 9 && levelScene == 4))
																								{
																												if (ItemManager.lvBoss < levelScene)
																												{
																																DecodeData.Set(GAMESTATE.LEVEL_BOSS, levelScene);
																																ItemManager.Instance.UpdateValueBoss();
																												}
																								}
																				}

																				ItemManager.powerUp = false;
																				ItemManager.superPower = false;
																				ItemManager.life = false;
																				ItemManager.startShip = 0;

																				// The trial ends through EndTrial here as well,
																				// before any gold is paid.
																				if (levelScene == 0)
																				{
																								StartCoroutine(EndTrial());
																								ItemManager.startShip = 0;
																								return;
																				}
																				EndGameGoldManager rewardManager = new EndGameGoldManager();
																				var goldPerWave = rewardManager.LevelToGoldReward(levelScene, difficultLevelCampaign, 100);

																				// Pays per completed wave. Example: goldPerWave 40
																				// lost on wave 6 gives 200, or 400 with x2Gold.
																				int goldLose = (SingletonGame<LevelManager>.Instance.GetWave() - 1) * goldPerWave;
																				if (PlayerPrefs.GetInt("x2Gold") == 1)
																				{
																								goldLose = 2 * goldLose;
																				}
																				if (!relifeInlevel)
																				{
																								StartCoroutine(ShowGold(goldLose, CollectGold.Campaign));

																				}
																				else
																				{
																								StartCoroutine(ShowGold(goldLose - goldMake, CollectGold.Campaign));
																				}
																				goldMake = goldLose;


																				// The 1.2 subscription factor changes only goldMake
																				// as passed to DailyTaskManager; ShowGold was
																				// started above with the unscaled amount.
																				if (PlayerPrefs.GetInt("Golden_Subscription") == 1)
																				{
																								goldMake = (int)(goldMake * 1.2f);
																				}



																				DailyTaskManager.UpdateData(goldMake, 0, 0, 0);
																				int currentWave = SingletonGame<LevelManager>.Instance.GetWave();
																				AnalysticManager.Instance.LoseCamPaign((LevelCaimpaign)difficultLevelCampaign, levelScene, currentWave);

																				// Each loss on the stuck level adds one to
																				// TotalTurn, which the first win reports and resets.
																				int maxPassLevel = PlayerPrefs.GetInt("LevelStuck", 1);
																				if (maxPassLevel == levelScene)
																				{
																								int curVal = PlayerPrefs.GetInt("TotalTurn", 0);
																								PlayerPrefs.SetInt("TotalTurn", curVal + 1);
																				}
																				GAMESTATE.lastLoseLevel = levelScene;
																}
												}
												uiGameplayController.fxLose.SetActive(true);
												UIGameplay.instance.dialogLose.SetActive(true);
								}
				}

				/// <summary>
				/// Runs once per checkDelay cycle. countSave goes up first, then is checked against
				/// the revive allowance: 4 at VIP 12 or more, 3 at VIP 5 or more, otherwise 2, plus
				/// one while a campaign boss is active. Example: allowance 2 means the first two
				/// deaths offer save-me and the third opens the purchase popup. Level 0, world boss
				/// and clan boss never offer a revive.
				/// </summary>
				void GameOver()
				{
								if (!checkDelay)
								{
												Time.timeScale = 1;
												countSave++;
												UbhSingletonMonoBehavior<UbhTimer>.Instance.Pause();
												int allowReviveTime = 0;
												if (ItemManager.vip >= 12)
												{
																allowReviveTime = 4;
												}
												else if (ItemManager.vip >= 5)
												{
																allowReviveTime = 3;
												}
												else
												{
																allowReviveTime = 2;
												}
												if (isCampaign && NameBossView.Instance.levelBossNow != 0)
												{
																allowReviveTime++;
												}

												if (countSave <= allowReviveTime && levelScene != 0 && !isBossWorld && !isClanBoss)
												{
																// On the last allowed revive during a campaign boss,
																// the boss is recorded in dieByBossCampaign and the
																// boss revive offer is marked as shown.
																if (!uiGameplayController.isShowReviveBoss && isCampaign && NameBossView.Instance.levelBossNow != 0 && countSave == allowReviveTime)
																{
																				dieByBossCampaign = NameBossView.Instance.levelBossNow;
																				Debug.Log("dieByBossCampaign:" + dieByBossCampaign);
																				uiGameplayController.isShowReviveBoss = true;
																}
																UIGameplay.instance.ShowSaveMe();
												}
												else
												{
																if (endless)
																{
																				// Once the tournament end dialog is up, this returns
																				// before the pause button is hidden and before
																				// checkDelay is set.
																				if (isTournament && showEndTournament)
																				{
																								return;
																				}
																				UIGameplay.instance.ShowInappPopup(2);
																}
																else
																{
																				UIGameplay.instance.ShowInappPopup(0);
																}

												}
												UIGameplay.instance.btnPause.gameObject.SetActive(false);
												checkDelay = true;
								}
				}

				/// <summary>
				/// Tutorial and level 0 never drop crystals. Otherwise, when CheckDropCrystal
				/// agrees, one crystal is granted and the counter key for this mode is increased;
				/// the key is built the same way CheckDropCrystal reads it. The roll is drawn again
				/// every time, whether or not a crystal dropped.
				/// </summary>
				public void DropCrystal()
				{
								if (TSingleton<GameContext>.Instance.isTutorial)
								{
												return;
								}

								if (levelScene == 0)
								{
												return;
								}

								if (CheckDropCrystal())
								{
												Singleton<DropCrystalView>.Instance.Show();
												Singleton<GoldInapp>.Instance.UpdateCrystal(1, CollectCrystal.BossDrop);
												if (bossCampaign)
												{
																PlayerPrefs.SetInt("CrystalDrop" + difficultLevelBoss + "" + levelScene, PlayerPrefs.GetInt("CrystalDrop" + difficultLevelBoss + "" + levelScene, 0) + 1);
												}
												else if (multiPlayer)
												{
																PlayerPrefs.SetInt("CrystalDrop" + NameBossView.Instance.typeBossNow + "" + SingletonGame<LevelManager>.Instance.GetWave() / 5 * 4, PlayerPrefs.GetInt("CrystalDrop" + NameBossView.Instance.typeBossNow + "" + SingletonGame<LevelManager>.Instance.GetWave() / 5 * 4, 0) + 1);
												}
												else if (endless)
												{
																PlayerPrefs.SetInt("CrystalDrop1" + LevelManager.idBossEndless, PlayerPrefs.GetInt("CrystalDrop1" + LevelManager.idBossEndless, 0) + 1);
												}
												else if (fourPvP)
												{
																PlayerPrefs.SetInt("CrystalDrop" + NameBossView.Instance.typeBossNow + "" + NameBossView.Instance.levelBossNow * 4, PlayerPrefs.GetInt("CrystalDrop" + NameBossView.Instance.typeBossNow + "" + NameBossView.Instance.levelBossNow * 4, 0) + 1);
												}
												else
												{
																PlayerPrefs.SetInt("CrystalDrop" + (difficultLevelCampaign + 1) + "" + levelScene, PlayerPrefs.GetInt("CrystalDrop" + (difficultLevelCampaign + 1) + "" + levelScene, 0) + 1);
												}

								}
								percentDrop = UnityEngine.Random.Range(0, 100);
				}

				/// <summary>
				/// Each mode compares the percent roll with its own threshold and then with a
				/// per-boss cap from SyncDataUtil.maxValueCr. Clan boss never drops. Only boss
				/// campaign scales its thresholds by 1.5 for Crystal_Subcription: at difficulty 1
				/// the cutoff rises from 20 to 30, so a roll of 25 passes.
				/// </summary>
				public bool CheckDropCrystal()
				{
								if (isClanBoss)
								{
												return false;
								}

								float multi = 1;
								if (PlayerPrefs.GetInt("Crystal_Subcription", 0) == 1)
								{
												multi = 1.5f;
								}

								if (bossCampaign)
								{
												if (difficultLevelBoss == 1 && percentDrop >= 20 * multi)
												{
																return false;
												}

												if (difficultLevelBoss == 2 && percentDrop >= 30 * multi)
												{
																return false;
												}

												if (difficultLevelBoss == 3 && percentDrop >= 40 * multi)
												{
																return false;
												}


												// The cap applies only on levels divisible by 4 and
												// only when levelScene / 4 - 1 is inside maxValueCr.
												// Example: level 8 reads index 1.
												if (levelScene / 4 - 1 < SyncDataUtil.maxValueCr.Length && levelScene % 4 == 0 && PlayerPrefs.GetInt("CrystalDrop" + difficultLevelBoss + "" + levelScene, 0) >= SyncDataUtil.maxValueCr[levelScene / 4 - 1])
												{
																return false;
												}

												return true;
								}

								else if (multiPlayer)
								{
												if (NameBossView.Instance.typeBossNow == 1 && percentDrop >= 20)
												{
																return false;
												}
												if (NameBossView.Instance.typeBossNow == 2 && percentDrop >= 30)
												{
																return false;
												}
												if (NameBossView.Instance.typeBossNow == 3 && percentDrop >= 40)
												{
																return false;
												}

												// The counter key uses wave / 5 * 4 and the cap
												// index wave / 5 - 1. Example: wave 10 gives key
												// level 8 and index 1.
												if (PlayerPrefs.GetInt("CrystalDrop" + NameBossView.Instance.typeBossNow + "" + SingletonGame<LevelManager>.Instance.GetWave() / 5 * 4, 0) >= SyncDataUtil.maxValueCr[SingletonGame<LevelManager>.Instance.GetWave() / 5 - 1])
												{
																return false;
												}

												// The boss type must not be above the player's
												// campaign progress.
												if (NameBossView.Instance.typeBossNow > DecodeData.Get(GAMESTATE.LEVEL, 0))
												{
																return false;
												}
												return true;
								}
								else if (endless)
								{
												// Flat 30 percent chance in endless.
												if (percentDrop >= 30)
												{
																return false;
												}
												// Maps the endless boss id to a cap index. Indices
												// 18 to 29 move down by one and 17 moves to 29.
												// Example: idBossEndless 80 gives 19, then 18; 72
												// gives 17, then 29. An index outside the table
												// blocks the drop.
												int id = LevelManager.idBossEndless / 4 - 1;
												if (id > 17 && id < 30)
												{
																id--;
												}
												else if (id == 17)
												{
																id = 29;
												}

												if (SyncDataUtil.maxValueCr.Length > id && id >= 0)
												{
																if (PlayerPrefs.GetInt("CrystalDrop1" + LevelManager.idBossEndless, 0) >= SyncDataUtil.maxValueCr[id])
																{
																				return false;
																}
												}
												else
												{
																return false;
												}

												if (DecodeData.Get(GAMESTATE.LEVEL, 0) < LevelManager.idBossEndless)
												{
																return false;
												}
												return true;
								}
								else if (fourPvP)
								{
												if (NameBossView.Instance.typeBossNow == 1 && percentDrop >= 20)
												{
																return false;
												}
												if (NameBossView.Instance.typeBossNow == 2 && percentDrop >= 30)
												{
																return false;
												}
												if (NameBossView.Instance.typeBossNow == 3 && percentDrop >= 40)
												{
																return false;
												}


												// Uses the current boss level: the counter key is
												// levelBossNow * 4 and the cap index levelBossNow -
												// 1.
												if (PlayerPrefs.GetInt("CrystalDrop" + NameBossView.Instance.typeBossNow + "" + NameBossView.Instance.levelBossNow * 4, 0) >= SyncDataUtil.maxValueCr[NameBossView.Instance.levelBossNow - 1])
												{
																return false;
												}

												if (NameBossView.Instance.typeBossNow > DecodeData.Get(GAMESTATE.LEVEL, 0))
												{
																return false;
												}
												return true;
								}
								else
								{
												// Campaign difficulties 0, 1 and 2 use 20, 30 and 40
												// percent cutoffs. Any other difficulty skips the
												// roll check. The counter key uses difficulty + 1,
												// the same 1 to 3 numbering as boss campaign.
												if (difficultLevelCampaign == 0 && percentDrop >= 20)
												{
																return false;
												}
												if (difficultLevelCampaign == 1 && percentDrop >= 30)
												{
																return false;
												}

												if (difficultLevelCampaign == 2 && percentDrop >= 40)
												{
																return false;
												}

												if (levelScene % 4 == 0 && PlayerPrefs.GetInt("CrystalDrop" + (difficultLevelCampaign + 1) + "" + levelScene, 0) >= SyncDataUtil.maxValueCr[levelScene / 4 - 1])
												{
																return false;
												}
												return true;
								}


				}

				#region multiplayer


				/// <summary>
				/// The first outcome reported wins. Later win or lose calls are ignored once the
				/// two-player state is set, and Update turns that state into the delayed result.
				/// </summary>
				public void ShowWinMulti()
				{
								if (state == State.WinMulti || state == State.LoseMulti)
								{
												return;
								}
								state = State.WinMulti;
				}

				public void ShowLoseMulti()
				{
								if (state == State.WinMulti || state == State.LoseMulti)
								{
												return;
								}
								state = State.LoseMulti;
				}

				/// <summary>
				/// Four-player outcomes are guarded on their own two states, the same way as the
				/// two-player ones.
				/// </summary>
				public void ShowWin4Multi()
				{
								if (state == State.Win4Pvp || state == State.Lose4PvP)
								{
												return;
								}
								state = State.Win4Pvp;
				}

				public void ShowLose4Multi()
				{
								if (state == State.Win4Pvp || state == State.Lose4PvP)
								{
												return;
								}
								state = State.Lose4PvP;
				}

				void UpdateWinGoldOrCrystal(PvPGameConfig config)
				{
								if (config.betType == BetType.Crystal)
								{
												Singleton<GoldInapp>.Instance.UpdateCrystal(2 * config.bet, CollectCrystal.PvP);
								}
								else
								{
												Singleton<GoldInapp>.Instance.UpdateGold(2 * config.bet, CollectGold.PvP);
								}
				}

				/// <summary>
				/// Team play pays the bet. Otherwise the bet times the number of opponents, plus
				/// one more bet in 1v1 when a double match is active. The remote config fee is a
				/// percent of that; for gold it is rounded down to a multiple of 100. The bet minus
				/// the fee is then added. Example: gold bet 1000, two players, fee 10: 1000, fee
				/// 100, total 1900. With bet 500 the fee rounds to 0, giving 1000.
				/// </summary>
				public static int CalculateWinAmount(PvPGameConfig config, bool pvpTeam)
				{
								int winPerDevice = 0;
								if (pvpTeam)
								{
												winPerDevice = config.bet;
								}
								else
								{
												// if it non team => less 1v1 player will get more
												winPerDevice = config.bet * (config.maxPlayer - 1);
												if (config.maxPlayer == 2 && ItemManager.Instance.GetPVPMatchX2() > 0)
												{
																winPerDevice += config.bet;
												}
								}

								int fee = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.pvp_play_fee);
								int feeAmount = 0;
								if (config.betType == BetType.Crystal)
								{
												feeAmount = fee * winPerDevice / 100;
								}
								else
								{
												feeAmount = fee * winPerDevice / 100 / 100 * 100;
								}
								winPerDevice += (config.bet - feeAmount);

								return winPerDevice;
				}

				/// <summary>
				/// After the delay, opens the win dialog once. Clan 1v1 types give no currency.
				/// Crystal bets are credited here; gold bets go to the daily task, and GoldUp shows
				/// the amount. The win point bonus is added to the stored PvP points.
				/// </summary>
				IEnumerator ShowVictoryPVP2Player(float delay)
				{
								checkDelay = true;
								yield return new WaitForSeconds(delay);
								if (!uiGameplayController.dialogWin.activeInHierarchy)
								{
												uiGameplayController.fxWin.SetActive(true);
												uiGameplayController.dialogWin.SetActive(true);
												int gold = 0;
												var config = TSingleton<PvPGameFlowHandler>.Instance.Config;
												if (config.pvpType != PVPType.PvP1vs1Clan && config.pvpType != PVPType.PVP1vs1ClanTour)
												{
																int winPerDevice = CalculateWinAmount(config, pvpTeam);

																if (config.betType == BetType.Crystal)
																{
																				Singleton<GoldInapp>.Instance.UpdateCrystal(winPerDevice, CollectCrystal.PvP);
																}
																else
																{
																				gold += winPerDevice;
																}
												}
												else
												{
																// no gain with clan gold
												}

												int rank = DecodeData.Get(GAMESTATE.PVP_POINT, 0);

												rank += RoomManager.winPointEnd;
												DecodeData.Set(GAMESTATE.PVP_POINT, rank);
												DailyTaskManager.UpdateData(0, 0, 0, gold);


												StartCoroutine(GoldUp(gold));
												uiGameplayController.HideUiObj();
												if (player != null)
												{
																player.SetActive(false);
												}
												PlayerPrefs.SetInt("WinMulti2", PlayerPrefs.GetInt("WinMulti2", 0) + 1);
												PvPGameManager.playerData.winPercent = ItemManager.Instance.GetWLPercent(2);
												// Sends the updated win percent to the other players
												// through the game data change event.
												TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
												DailyQuestManager.UpdateData(rank, TypeDailyQuest.PVP, 21);

												ItemManager.loadSuccess = false;
												ItemManager.peerLoadSuccess = false;
												AnalysticManager.Instance.WinPVP(TypePvP.PVP2, config.bet);
								}

				}



				/// <summary>
				/// A loss uses up one active double match charge and takes the loss points off,
				/// never going below 0.
				/// </summary>
				IEnumerator ShowDefeatPVP2Player(float delay)
				{
								checkDelay = true;
								yield return new WaitForSeconds(delay);
								if (!uiGameplayController.dialogLose.activeInHierarchy)
								{
												if (ItemManager.Instance.GetPVPMatchX2() > 0)
												{
																ItemManager.Instance.SetPVPMatchX2(-1);
												}
												uiGameplayController.fxLose.SetActive(true);
												uiGameplayController.dialogLose.SetActive(true);

												int rank = DecodeData.Get(GAMESTATE.PVP_POINT, 0);
												rank -= RoomManager.losePointEnd;

												if (rank < 0)
												{
																rank = 0;
												}
												DecodeData.Set(GAMESTATE.PVP_POINT, rank);
												uiGameplayController.HideUiObj();
												ItemManager.loadSuccess = false;
												ItemManager.peerLoadSuccess = false;
												PlayerPrefs.SetInt("LoseMulti2", PlayerPrefs.GetInt("LoseMulti2", 0) + 1);
												PvPGameManager.playerData.winPercent = ItemManager.Instance.GetWLPercent(2);
												AnalysticManager.Instance.LosePVP(TypePvP.PVP2, TSingleton<PvPGameFlowHandler>.Instance.Config.bet);
								}
				}


				#endregion
				/// <summary>
				/// Sets the loss state itself, then after the delay opens the lose dialog and
				/// lowers PvP points, never below 0.
				/// </summary>
				IEnumerator ShowDefeatPvP4Player(float delay)
				{
								checkDelay = true;
								state = State.Lose4PvP;
								yield return new WaitForSeconds(delay);
								uiGameplayController.fxLose.SetActive(true);
								uiGameplayController.dialogLose.SetActive(true);

								int gold = 10 * (SingletonGame<LevelManager>.Instance.GetWave() - 1) + 3 * GetSumDown(SingletonGame<LevelManager>.Instance.GetWave() - 1);
								if (ItemManager.vip > 3)
								{
												gold += 100 * (SingletonGame<LevelManager>.Instance.GetWave() / 5);
								}
								else
								{
												gold += 20 * (SingletonGame<LevelManager>.Instance.GetWave() / 5);
								}
								if (gold < 0)
								{
												gold = 0;
								}
								int rank = DecodeData.Get(GAMESTATE.PVP_POINT, 0);
								rank -= RoomManager.losePointEnd;
								if (rank < 0)
								{
												rank = 0;
								}
								DecodeData.Set(GAMESTATE.PVP_POINT, rank);
								uiGameplayController.HideUiObj();
								ItemManager.loadSuccess = false;
								PlayerPrefs.SetInt("LoseMulti4", PlayerPrefs.GetInt("LoseMulti4", 0) + 1);
								PvPGameManager.playerData.winPercent = ItemManager.Instance.GetWLPercent(4);

								AnalysticManager.Instance.LosePVP(TypePvP.PVP4, TSingleton<PvPGameFlowHandler>.Instance.Config.bet);
				}
				/// <summary>
				/// Sets the win state itself, then after the delay pays CalculateWinAmount in
				/// crystals or gold. The daily quest gets the new point total before it is stored.
				/// </summary>
				IEnumerator ShowVictoryPVP4Player(float delay)
				{
								checkDelay = true;
								state = State.Win4Pvp;
								yield return new WaitForSeconds(delay);
								uiGameplayController.fxWin.SetActive(true);
								uiGameplayController.dialogWin.SetActive(true);

								int gold = 0;
								var config = TSingleton<PvPGameFlowHandler>.Instance.Config;

								int winAmount = CalculateWinAmount(config, pvpTeam);
								if (config.betType == BetType.Crystal)
								{
												Singleton<GoldInapp>.Instance.UpdateCrystal(winAmount, CollectCrystal.PvP);
								}
								else
								{
												gold += winAmount;
												if (gold < 0)
												{
																gold = 0;
												}
												StartCoroutine(GoldUp(gold));
												DailyTaskManager.UpdateData(0, 0, 0, gold);
								}

								int rank = DecodeData.Get(GAMESTATE.PVP_POINT, 0);

								rank += RoomManager.winPointEnd;

								DailyQuestManager.UpdateData(rank, TypeDailyQuest.PVP, 21);
								DecodeData.Set(GAMESTATE.PVP_POINT, rank);

								uiGameplayController.HideUiObj();
								ItemManager.loadSuccess = false;
								PlayerPrefs.SetInt("WinMulti4", PlayerPrefs.GetInt("WinMulti4", 0) + 1);
								PvPGameManager.playerData.winPercent = ItemManager.Instance.GetWLPercent(4);
								AnalysticManager.Instance.WinPVP(TypePvP.PVP4, TSingleton<PvPGameFlowHandler>.Instance.Config.bet);

				}
				/// <summary>
				/// Empty virtual hook for subclasses to override.
				/// </summary>
				public virtual void RegisterGoChat()
				{

				}

				public virtual void RegisterReplay()
				{

				}

				public virtual void SendShortChat(int chatCode)
				{

				}

				/// <summary>
				/// Invoke finds the method by name and waits in scaled time, so renaming
				/// AllowDropMini stops isDropMini from being reset.
				/// </summary>
				public void ReCheckDropMini()
				{
								Invoke("AllowDropMini", 2);
				}

				void AllowDropMini()
				{
								isDropMini = false;
				}
}
