/*
 * Loads the waves of the current game mode as prefab instances, then plays them in order. Awake
 * picks the mode and wave count and starts PreloadLevel, whose per-mode loaders feed each prefab
 * through HandleLoadLevel into the index-aligned lists levelWaveObjs and spawnEnemys;
 * IDelayLoadDone then sets preloadCompleted and calls OnLoadDone to show the first wave. The
 * Show*Wave methods set assignedWaveObj. Update then starts that wave, advances once it reads as
 * null, and in batched modes loads the next batch when waveIndex reaches lastLoadedIndex. Endless
 * loading waits for StartEndless or StartLastEndless.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LevelManager : SingletonGame<LevelManager> {

    /// <summary>
    /// Despite the names, these three values are wave counts per preload batch, passed as
    /// targetPreload to CalculateNextLoadParameter, not seconds.
    /// </summary>
    int TOURNAMENT_PRELOAD_DURATION = 20;
    int PVP_PRELOAD_DURATION = 20;
    int ENDLESS_PRELOAD_DURATION = 20;

    //for campaign and endles
    public int waveLength, level;
    public bool endless;
    public int timeInWave;
    float second;
    bool nextWaveSpawed;
    /// <summary>
    /// coutWave is the 1-based number of the shown wave (waveIndex + 1), set on the Show*Wave paths
    /// and returned by GetWave.
    /// </summary>
    int waveNum, coutWave;
    int waveIndex;
    /// <summary>
    /// One past the last index requested by a preload batch; it grows by the full batch size even
    /// when the batch is clipped, so it can exceed the number of levels.
    /// </summary>
    int lastLoadedIndex;

    public string[] levelEvent;

    bool enableStartingFirstWave = false;
    bool endlessModePreloaded = false;
    private GameObject assignedWaveObj;
    /// <summary>
    /// Each _HandleLoadLevel call appends exactly one entry to both lists (null in spawnEnemys when
    /// a wave has no spawner), which keeps index i of both pointing at the same wave.
    /// </summary>
    List<BaseSpawner> spawnEnemys = new List<BaseSpawner>();
    List<GameObject> levelWaveObjs = new List<GameObject>();
    float startGamePlayeing = 0;
    GameObject wave;
    GamePlayMode mPlayMode;
    bool isEndlessLevelCreated;

    public static int idBossEndless = 0;

    TourLevelInfo mTourLevelInfo;

    /// <summary>
    /// Cleared when a preload starts and set by IDelayLoadDone; Update and the PVP path of
    /// ShowEndlessWave wait on it.
    /// </summary>
    bool preloadCompleted = false;

    /// <summary>
    /// Campaign waveLength is 1 for BossCampaign, the inspector value for level 0, and otherwise
    /// the wave count of listLevel[level - 1]; e.g. level 5 reads listLevel[4].
    /// </summary>
    void Awake() {
        mPlayMode = GameManager.Instance.GetGameMode();
        if (mPlayMode == GamePlayMode.Campaign || mPlayMode == GamePlayMode.BossCampaign) {
            level = ItemManager.isSpecialMode ? ItemManager.levelSpecial : GameManager.levelScene;
            waveLength = mPlayMode == GamePlayMode.BossCampaign ? 1 : level == 0 ? waveLength : LoadLevelDesign.instance.listLevel[level - 1].listWave.Count;
        }
        StartCoroutine(PreloadLevel(mPlayMode, 0, OnLoadDone));
    }

    /// <summary>
    /// Shows the first wave for the mode once loading is done; tutorial campaigns show nothing
    /// here, and PVP only reports that loading finished.
    /// </summary>
    void OnLoadDone() {
        GameContext.Instance.lastSpawShipTime = Time.realtimeSinceStartup;

        if (mPlayMode == GamePlayMode.Event) {
            ShowEventWave();
        } else if (mPlayMode == GamePlayMode.Campaign || mPlayMode == GamePlayMode.BossCampaign) {
            if (!GameContext.Instance.isTutorial) {
                ShowAllCampainWave();
            }
        } else if (mPlayMode == GamePlayMode.Endless) {
            ShowEndlessModeWave(false);
        } else if (mPlayMode == GamePlayMode.PVP) {
            PvPGameFlowHandler.Instance.FireGameEvent(PvPSyncDataCode.LoadGamePlayCompleted, null);
        } else if (mPlayMode == GamePlayMode.Tournament) {
            ShowTournamentWave();
        }
        startGamePlayeing = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Builds the endless level list on the first call only, then loads the next batch of up to
    /// ENDLESS_PRELOAD_DURATION waves and fires the callback through IDelayLoadDone.
    /// </summary>
    void PreloadEndlessLevel(GamePlayMode gameMode, bool fromLastSave = false, Action loadCompletedCallback = null) {
        preloadCompleted = false;
        int levelMilestone = EndlessLevelGenerator.GetSaveMileStone - 1;

        if (!isEndlessLevelCreated) {
            isEndlessLevelCreated = true;
            Singleton<EndlessLevelGenerator>.Instance.GenerateLevel(levelMilestone, fromLastSave);
            waveIndex = Singleton<EndlessLevelGenerator>.Instance.WaveIndex;

            // When resuming, waveIndex starts at the saved wave, so the lists are padded with that
            // many nulls and lastLoadedIndex makes the first batch start there; e.g. a saved index
            // of 7 pads indices 0–6 and loads up to wave 26.
            if (fromLastSave) {
                lastLoadedIndex = Singleton<EndlessLevelGenerator>.Instance.WaveIndex;
                for (int i = 0; i < lastLoadedIndex; i++) {
                    levelWaveObjs.Add(null);
                    spawnEnemys.Add(null);
                }
            }
        }

        ArrayList levels = Singleton<EndlessLevelGenerator>.Instance.levels;
        waveLength = (levels.Count + 1);

        int startIndex, endIndex;
        CalculateNextLoadParameter(ENDLESS_PRELOAD_DURATION, levels.Count, out startIndex, out endIndex);

        for (int i = startIndex; i < endIndex; i++) {
            EndlessWave wave = (EndlessWave)levels[i];
            HandleLoadLevel(wave.LevelName, wave.IsBossWave);
        }

        StartCoroutine(IDelayLoadDone(2, loadCompletedCallback));
    }

    /// <summary>
    /// Waits delayShowLoading seconds, runs the loader for the mode and, except for Endless,
    /// schedules IDelayLoadDone. Endless only sets endless here. Update reruns this for later
    /// Tournament and PVP batches.
    /// </summary>
    IEnumerator PreloadLevel(GamePlayMode gameMode, float delayShowLoading, Action loadCompletedCallback = null) {
        bool callLoadDone = true;
        preloadCompleted = false;
        yield return new WaitForSeconds(delayShowLoading);
        switch (gameMode) {
            case GamePlayMode.Campaign:
                if (ItemManager.isSpecialMode) {
                    if (ItemManager.isSpecialDrone) {
                        PreloadSpecialDrone();    
                    } else {
                        PreloadSpecialCampainLevel();
                    }
                } else if (GameContext.Instance.isTutorial) {
                    PreloadTutorialLevel();
                } else {
                    PreloadCampainLevel();
                }
                break;
            case GamePlayMode.Endless:
                endless = true;
                callLoadDone = false;
                break;
            case GamePlayMode.Tournament:
                endless = true;
                CPRange cpRange = RoomManager.CalcCPRange();
                TournamentLevelGenerator.Instance.Init(cpRange);
                TournamentLevelGenerator.Instance.GenerateLevel();
                PreloadTournament(TOURNAMENT_PRELOAD_DURATION);
                break;
            case GamePlayMode.PVP:
                endless = true;
                PreloadPVPLevel(PVP_PRELOAD_DURATION);
                break;
            case GamePlayMode.BossCampaign:
                PreloadBossCampain();
                break;
            case GamePlayMode.Event:
                PreloadEventLevel();
                break;
        }

        if (callLoadDone) {
            StartCoroutine(IDelayLoadDone(2, loadCompletedCallback));
        }
    }

    /// <summary>
    /// Hides the loading view and marks preloading done before the callback runs, so OnLoadDone
    /// sees preloadCompleted already set.
    /// </summary>
    IEnumerator IDelayLoadDone(float delay, Action callback) {
        yield return new WaitForSeconds(delay);
        WaveDisplay.Instance.HideLoading();
        preloadCompleted = true;
        if (callback != null) {
            callback();
        }
    }

    /// <summary>
    /// Loads the boss wave only when coutWave equals waveLength, level is a multiple of 4, the
    /// difficulty is nonzero and level isn't 72; e.g. level 8 at difficulty 1 loads
    /// DataBossCampaign/LevelBoss8-2.
    /// </summary>
    void PreloadBossCampain() {
        if (coutWave == waveLength && level % 4 == 0 && GameManager.difficultLevelCampaign != 0 && level != 72) {
            string levelPaths = "DataBossCampaign/LevelBoss" + level + "-" + (GameManager.difficultLevelCampaign+1);
            HandleLoadLevel(levelPaths, true);
        }
    }

    /// <summary>
    /// Loads one wave per levelEvent entry up to waveLength, so levelEvent needs at least that many
    /// entries. The last is a boss whose suffix depends on its number: 40–72 gives -3, 100 and
    /// above -1, anything else -2; e.g. "44" loads DataBossCampaign/LevelBoss44-3. A non-numeric
    /// last entry makes int.Parse throw.
    /// </summary>
    void PreloadEventLevel() {
        Debug.Log("Load Event");
        for (int i = 1; i <= waveLength; ++i) {
            string levelPaths = "Level" + levelEvent[i - 1];
            bool isBossLevel = false;
            if (i == waveLength) {
                isBossLevel = true;
                if (int.Parse(levelEvent[i - 1]) <= 72 && int.Parse(levelEvent[i - 1]) >= 40) {
                    levelPaths = "DataBossCampaign/LevelBoss" + levelEvent[i - 1] + "-3";
                } else if (int.Parse(levelEvent[i - 1]) >= 100) {
                    levelPaths = "DataBossCampaign/LevelBoss" + levelEvent[i - 1] + "-1";
                } else {
                    levelPaths = "DataBossCampaign/LevelBoss" + levelEvent[i - 1] + "-2";
                }
            }
            Debug.Log(levelPaths);
            HandleLoadLevel(levelPaths, isBossLevel);
        }
    }

    void PreloadSpecialDrone() {
        for (int i = 1; i <= waveLength; ++i) {
            string levelPaths = "Level" + levelEvent[i - 1];
            bool isBossLevel = false;
            Debug.Log(levelPaths);
            HandleLoadLevel(levelPaths, isBossLevel);
        }
    }

    void PreloadSpecialCampainLevel() {
        for (int i = 1; i <= waveLength; ++i) {
            string levelPaths = "LevelSpecial" + level + "-" + i;
            HandleLoadLevel(levelPaths, false);
        }
    }

    /// <summary>
    /// Loads Level{level}-1 onward and swaps the last wave for a boss prefab when level is a
    /// multiple of 4; e.g. level 12 with 5 waves at difficulty 0 loads Level12-1 to Level12-4, then
    /// DataBossCampaign/LevelBoss12-1.
    /// </summary>
    void PreloadCampainLevel() {
        for (int i = 1; i <= waveLength; ++i) {
            bool isBossLevel = i == waveLength && level % 4 == 0;
            string levelPaths = "Level" + level + "-" + i;

            if (isBossLevel) {
                levelPaths = "DataBossCampaign/LevelBoss" + level + "-" + (GameManager.difficultLevelCampaign + 1);
            }
            HandleLoadLevel(levelPaths, isBossLevel);
        }
    }

    /// <summary>
    /// The last tutorial wave is a boss whose prefab path depends on the tutorial_boss_config
    /// remote value: 0 picks the TutorialBoss1 folder, any other value picks the plain path.
    /// </summary>
    void PreloadTutorialLevel() {
        for (int i = 1; i <= waveLength; i++) {
            bool isBossLevel = false;
            string levelPaths = "LevelTutorial-" + i;

            if (i == waveLength) {
                isBossLevel = true;

                int tutor_boss_config = TSingleton<FBRemoteConfigManager>.Instance.GetIntValue(RemoteConfigKey.tutorial_boss_config);
                if (tutor_boss_config == 0) {
                    levelPaths = "DataBossCampaign/TutorialBoss1/LevelBossTutorial";

                } else {
                    levelPaths = "DataBossCampaign/LevelBossTutorial";
                }

                Debug.LogError(levelPaths);
            }
            HandleLoadLevel(levelPaths, isBossLevel);
        }
    }

    /// <summary>
    /// Gives the next batch [startIndex, endIndex) and advances lastLoadedIndex by the full
    /// targetPreload even when endIndex is clipped. E.g. with 50 endless levels (waveLength 51) and
    /// batch 20: 0–20, 20–40, then 40–50 with lastLoadedIndex 60, which is not below waveLength, so
    /// Update stops asking for more.
    /// </summary>
    void CalculateNextLoadParameter(int targetPreload, int maxLevelCount, out int startIndex, out int endIndex) {
        startIndex = lastLoadedIndex;
        lastLoadedIndex = startIndex + targetPreload;
        endIndex = Mathf.Min(lastLoadedIndex, maxLevelCount);
    }

    /// <summary>
    /// waveLength is fixed at 1000, so batches are clipped at 1000 rather than at Levels.Count, and
    /// Levels must hold an entry for every index in a batch; a wave counts as a boss when its
    /// bossHP is nonzero.
    /// </summary>
    void PreloadTournament(int targetPreload) {
        ArrayList levels = TournamentLevelGenerator.Instance.Levels;
        waveLength = 1000;

        int startIndex, endIndex;
        CalculateNextLoadParameter(targetPreload, waveLength, out startIndex, out endIndex);

        for (int i = startIndex; i < endIndex; i++) {
            TourLevelInfo wave = (TourLevelInfo)levels[i];
            HandleLoadLevel(wave.levelName, wave.bossHP != 0);
        }
    }

    /// <summary>
    /// waveLength is one more than the PVP level count, while batches are clipped at the count
    /// itself.
    /// </summary>
    void PreloadPVPLevel(int targetPreload) {
        PvPLevelData[] levels = TSingleton<PvPLevelGenerator>.Instance.Levels;
        waveLength = (levels.Length + 1);

        int startIndex, endIndex;
        CalculateNextLoadParameter(targetPreload, levels.Length, out startIndex, out endIndex);

        for (int i = startIndex; i < endIndex; i++) {
            PvPLevelData data = levels[i];
            HandleLoadLevel(data.ToLevelNamePath(), data.B);
        }
    }

    void Update() {
        if (GameManager.state == GameManager.State.Win ||
            GameManager.state == GameManager.State.Lose ||
            GameManager.state == GameManager.State.WinMulti ||
            GameManager.state == GameManager.State.LoseMulti ||
            GameManager.state == GameManager.State.Win4Pvp ||
            GameManager.state == GameManager.State.Lose4PvP) {
            return;
        }

        if (mPlayMode == GamePlayMode.PVP && PvPGameManager.playerData.life > 0) {
            second += Time.deltaTime;
            // Each time the accumulator reaches one second it resets to zero, dropping the
            // remainder. timeInWave then grows by one and the player data goes out as
            // GameDataChange. This runs even while preloading.
            if (second >= 1) {
                second = 0;
                timeInWave += 1;
                PvPGameManager.playerData.waveTime = timeInWave;
                PvPGameFlowHandler.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
            }
        }

        if (!enableStartingFirstWave || !preloadCompleted)
            return;

        // assignedWaveObj reads as null before any wave is assigned and, through Unity's
        // overloaded equality, once its GameObject is destroyed; only then can the flow reach the
        // batch or advance branches.
        if (assignedWaveObj != null) {
            if (!nextWaveSpawed) {
                StartSpawnNextWave();
            }
        } else if (lastLoadedIndex != 0 && waveIndex == (lastLoadedIndex) && preloadCompleted && lastLoadedIndex < waveLength) {
            if (mPlayMode == GamePlayMode.Endless) {
                PreloadEndlessLevel(mPlayMode, false);
            } else if (mPlayMode == GamePlayMode.PVP) {
                StartCoroutine(PreloadLevel(mPlayMode, 0, OnLoadDone));
            } else {
                StartCoroutine(PreloadLevel(mPlayMode, 0));
            }
        } else {
            SpawnNextWave();
        }
    }

    /// <summary>
    /// Acts once per finished wave: advances waveIndex, and at waveLength either reports a PVP win
    /// or sets WaitWin; otherwise the next wave is shown after one second.
    /// </summary>
    void SpawnNextWave() {
        if (nextWaveSpawed) {
            waveIndex++;
            nextWaveSpawed = false;
            if (waveIndex == waveLength) {
                if (mPlayMode == GamePlayMode.PVP) {
                    PvPGameFlowHandler.Instance.FireGameEvent(PvPSyncDataCode.WinOnReachTargetFirst, null);
                } else {
                    GameManager.state = GameManager.State.WaitWin;
                }
            } else {
                StartCoroutine(IDelayShowWave(1));
            }
        }
    }

    /// <summary>
    /// GetWave supplies the 1-based coutWave. The wave becomes active two seconds after its banner
    /// shows, and nextWaveSpawed keeps Update from calling this again for the same wave.
    /// </summary>
    void StartSpawnNextWave() {
        ItemManager.spawBonusIndex = TSingleton<LevelDifficultController>.Instance.GetEnemyNumberToAddPowerOrSuper(level, GetWave(), 17);
        if (EnemyAttackDesign.instance != null) {
            EnemyAttackDesign.instance.SetInfoNextWave();
        }
        WaveDisplay.Instance.ShowWave(endless, waveIndex, waveLength);
        nextWaveSpawed = true;
        StartCoroutine(IDelaySpawnNextWave(2));
    }

    /// <summary>
    /// A wave with a spawner starts through StartSpawn; a plain wave gets its direct children
    /// reactivated, undoing the hiding done in _HandleLoadLevel.
    /// </summary>
    IEnumerator IDelaySpawnNextWave(float delay) {
        yield return new WaitForSeconds(delay);
        assignedWaveObj.SetActive(true);

        BaseSpawner spawner = spawnEnemys[waveIndex];
        if (spawner != null) {
            spawner.gameObject.SetActive(true);
            spawner.StartSpawn();
        } else {
            Transform waveTrans = assignedWaveObj.transform;
            waveTrans.gameObject.SetActive(true);
            for (int i = 0; i < waveTrans.childCount; i++) {
                waveTrans.GetChild(i).gameObject.SetActive(true);
            }
        }
        yield return null;
    }

    IEnumerator IDelayShowWave(float delay) {
        yield return new WaitForSeconds(delay);
        if (endless) {
            ShowEndlessWave();
        } else if (mPlayMode == GamePlayMode.Event) {
            ShowEventWave();
        } else {
            ShowAllCampainWave();
        }
    }

    /// <summary>
    /// CheckChangeBackgroundMusic runs first because it sets coutWave, which the boss check reads;
    /// e.g. level 8 with 5 waves at waveIndex 4 gives coutWave 5 and shows Show(2, difficulty + 1).
    /// </summary>
    public void ShowAllCampainWave() {
        CheckChangeBackgroundMusic();
        if (GameContext.Instance.isTutorial) {
            ShowTutorialWave();
        } else {
            if (coutWave == waveLength && level % 4 == 0) {
                NameBossView.Instance.Show(level / 4, GameManager.difficultLevelCampaign+1);
            }

            assignedWaveObj = levelWaveObjs[waveIndex];
            enableStartingFirstWave = true;
            AchivermentManager.timesPassWaveCampaign++;
            Singleton<AchivermentManager>.Instance.UpdateData();
        }

    }

    void ShowTutorialWave() {
        if (coutWave == waveLength) {
            NameBossView.Instance.Show(level / 4, GameManager.difficultLevelCampaign+1);
        }
        if (waveIndex < levelWaveObjs.Count) {
            assignedWaveObj = levelWaveObjs[waveIndex];
        }
        enableStartingFirstWave = true;
    }

    /// <summary>
    /// On the last wave the boss name uses the entry's number divided by 4, with 2 for entries
    /// 40–72 and 3 otherwise; e.g. "60" gives Show(15, 2).
    /// </summary>
    void ShowEventWave() {
        CheckChangeBackgroundMusic();

        if (coutWave == waveLength) {
            if (int.Parse(levelEvent[waveIndex]) <= 72 && int.Parse(levelEvent[waveIndex]) >= 40) {
                NameBossView.Instance.Show(int.Parse(levelEvent[waveIndex]) / 4, 2);
            } else {
                NameBossView.Instance.Show(int.Parse(levelEvent[waveIndex]) / 4, 3);
            }
        }
        assignedWaveObj = levelWaveObjs[waveIndex];
        enableStartingFirstWave = true;
    }

    /// <summary>
    /// PVP retries every 0.1 seconds until preloadCompleted is set; other modes do nothing here.
    /// </summary>
    public void ShowEndlessWave() {
        switch (mPlayMode) {

            case GamePlayMode.Endless:
                ShowEndlessModeWave();
                break;
            case GamePlayMode.Tournament:
                ShowTournamentWave();
                break;
            case GamePlayMode.PVP:
                if (preloadCompleted) {
                    ShowPvPWave();
                } else {
                    StartCoroutine(IDelayShowWave(0.1f));
                }
                break;
        }
    }

    /// <summary>
    /// OnLoadDone passes checkWin false, so the first wave is never treated as a milestone. On a
    /// reached milestone, progress is saved, the wave counters are reset and the stage-win screen
    /// replaces the wave; otherwise the next generated wave is shown, with idBossEndless and the
    /// boss name set for boss waves.
    /// </summary>
    void ShowEndlessModeWave(bool checkWin = true) {
        int levelMilestone = EndlessLevelGenerator.GetSaveMileStone - 1;
        if (checkWin && Singleton<EndlessLevelGenerator>.Instance.IsReachMileStone(levelMilestone)) {
            PlayerPrefs.SetInt("SaveGameNew", 0);
            EndlessLevelGenerator.SaveMileStone();
            EndlessLevelGenerator.ResetHighestWave();
            EndlessLevelGenerator.ResetWaveIndex();
            Singleton<EndlessLevelGenerator>.Instance.EnableGenerateLevel();
            GameManager.Instance.ShowEndLessStageWin();
        } else {
            EndlessWave wave = Singleton<EndlessLevelGenerator>.Instance.GetNextWave(waveIndex);
            if (wave.IsBossWave) {
                idBossEndless = wave.level;
                NameBossView.Instance.Show(wave.level / 4, 1);
            }

            assignedWaveObj = levelWaveObjs[waveIndex];
            enableStartingFirstWave = true;
            coutWave = waveIndex + 1;
        }
    }

    void ShowTournamentWave() {
        assignedWaveObj = levelWaveObjs[waveIndex];
        enableStartingFirstWave = true;
        coutWave = waveIndex + 1;
    }

    /// <summary>
    /// Skipped once the player has no lives. While the generator has waves left it shows the next
    /// one, resets timeInWave and sends the new wave number and time as GameDataChange; when none
    /// are left it reports WinOnReachTargetFirst.
    /// </summary>
    void ShowPvPWave() {
        if (mPlayMode == GamePlayMode.PVP && PvPGameManager.playerData.life <= 0) {
            return;
        }

        if (!TSingleton<PvPLevelGenerator>.Instance.IsLevelEnded()) {
            PvPLevelData wave = TSingleton<PvPLevelGenerator>.Instance.GetNextWave(waveIndex);
            if (wave.B) {
                NameBossView.Instance.Show(wave.L / 4, wave.W);
            }

            assignedWaveObj = levelWaveObjs[waveIndex];
            enableStartingFirstWave = true;

            timeInWave = 0;
            coutWave = waveIndex + 1;
            PvPGameManager.playerData.wave = coutWave;
            PvPGameManager.playerData.waveTime = timeInWave;
            PvPGameFlowHandler.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
        } else {
            PvPGameFlowHandler.Instance.FireGameEvent(PvPSyncDataCode.WinOnReachTargetFirst, null);
        }
    }

    /// <summary>
    /// Loads from Resources, else from an asset bundle named after the number parsed from the path:
    /// after "LevelBoss" when present, otherwise after the first 5 characters, up to the next '-'.
    /// E.g. DataBossCampaign/LevelBoss84-2 gives 84 and "levelboss84plus"; Level12-3 gives 12. That
    /// text must be an integer followed by '-', or Substring or int.Parse throws. The local level
    /// shadows the field, and the bundle path appends to the wave lists only when its callback
    /// runs.
    /// </summary>
    void HandleLoadLevel(string levelPaths, bool isBossLevel) {
        GameObject prefab = (GameObject)Resources.Load(levelPaths);
        if (prefab == null) {
            Debug.Log("TRY LOAD IN BUNDLE: " + levelPaths);
            int start = levelPaths.LastIndexOf("LevelBoss") >= 0 ? levelPaths.LastIndexOf("LevelBoss") + 9 : 5;
            int level = int.Parse(levelPaths.Substring(start, levelPaths.IndexOf("-", start) - start));
            MGLoadBundle.instance.GetPrefab(level <= 80 ? "levelboss1plus" : "levelboss84plus", levelPaths, (GameObject go) => {
                _HandleLoadLevel(levelPaths, isBossLevel, go);
            }, level <= 80);
        } else {
            _HandleLoadLevel(levelPaths, isBossLevel, prefab);
        }
    }

    /// <summary>
    /// Instantiates the wave at the origin and appends it plus one spawnEnemys entry. Plain waves
    /// end up inactive with their content hidden: boss waves hide the parent of the first
    /// MGBossController or toggle each Enemy, other waves hide their direct children. Waves with
    /// SpawnEnemy or SpawnRock stay active and keep that spawner, SpawnEnemy winning when both
    /// exist.
    /// </summary>
    public void _HandleLoadLevel(string levelPaths, bool isBossLevel, GameObject prefab) {
        GameObject _wave = (GameObject)Instantiate(prefab, Vector3.zero, prefab.transform.rotation);
        _wave.SetActive(true);
        levelWaveObjs.Add(_wave);

        SpawnEnemy spawnEnemy = _wave.GetComponent<SpawnEnemy>();
        SpawnRock spawnRock = _wave.GetComponent<SpawnRock>();
        if (spawnEnemy == null && spawnRock == null) {
            spawnEnemys.Add(null);
            if (isBossLevel) {
                MGBossController[] bosses = _wave.GetComponentsInChildren<MGBossController>();

                if (bosses != null && bosses.Length >= 1) {
                    bosses[0].transform.parent.gameObject.SetActive(false);
                } else {
                    var enemies = _wave.GetComponentsInChildren<Enemy>();
                    if (enemies.Length > 0) {
                        // Switching each enemy on inside the still-active wave runs Unity's Awake
                        // and OnEnable for any that were inactive in the prefab, before it is
                        // hidden again.
                        for (int i = 0; i < enemies.Length; i++) {
                            GameObject item = enemies[i].gameObject;
                            item.SetActive(true);
                            item.SetActive(false);
                        }
                    }
                }
            } else {
                var trans = _wave.transform;
                for (int i = 0; i < trans.childCount; i++) {
                    GameObject item = trans.GetChild(i).gameObject;
                    item.SetActive(false);
                }
            }
            _wave.SetActive(false);
        } else if (spawnEnemy != null) {
            spawnEnemys.Add(spawnEnemy);
        } else {
            spawnRock.enabled = true;
            spawnEnemys.Add(spawnRock);
        }
    }

    //For campaign
    public int GetWave() {
        return coutWave;
    }

    //for endless
    public int GetNumOfWave() {
        return waveNum;
    }

    public TourLevelInfo TourLevelInfo {
        get { return mTourLevelInfo; }
    }

    /// <summary>
    /// Entry point for Endless loading, which PreloadLevel skips: the first call loads a fresh run
    /// and later calls do nothing. Other modes just show the next wave.
    /// </summary>
    public void StartEndless() {
        if (mPlayMode == GamePlayMode.Endless) {
            if (!endlessModePreloaded) {
                endlessModePreloaded = true;
                PreloadEndlessLevel(mPlayMode, false, OnLoadDone);
            }
        } else {
            ShowEndlessWave();
        }
    }

    /// <summary>
    /// Like StartEndless but resumes from the saved wave index; whichever runs first sets
    /// endlessModePreloaded and blocks the other.
    /// </summary>
    public void StartLastEndless() {
        if (mPlayMode == GamePlayMode.Endless) {
            if (!endlessModePreloaded) {
                endlessModePreloaded = true;
                PreloadEndlessLevel(mPlayMode, true, OnLoadDone);
            }
        } else {
            ShowEndlessWave();
        }
    }

    /// <summary>
    /// Sets coutWave to waveIndex + 1 and restarts the background music on waves 11, 21, 31 and so
    /// on; e.g. waveIndex 10 gives coutWave 11.
    /// </summary>
    void CheckChangeBackgroundMusic() {
        coutWave = waveIndex + 1;
        if (coutWave != 1 && coutWave % 10 == 1) {
            UIGameplay.instance.PlayMusicBackground();
        }
    }
}
