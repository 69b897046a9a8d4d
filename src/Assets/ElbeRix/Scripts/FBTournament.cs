/*
 * Runs daily timed tournaments against Firebase Realtime Database and keeps a local copy of the
 * player's progress in PlayerPrefs. Init sets up Firebase and loads the config for the current
 * day. FireEventCountDown then picks the relevant tournament slot and starts a countdown clock to
 * its next boundary. Each timeout fires an event and calls FireEventCountDown again, so the state
 * machine advances itself. Match results go through SendUserMatchInfo into a per-tournament top
 * list, which sets the reward shares. Claim then adds the reward score to a global all-time
 * leaderboard. Most server calls report back through callbacks run on the main thread.
 */
using Firebase.Database;
using Firebase.Extensions;
using Firebase.Unity.Editor;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElbeRix {
    /// <summary>
    /// Singleton MonoBehaviour. Every network reader and writer shares the cached config, time slot
    /// and detail fields, so ReadTournamentConfig and then a slot selection must happen before any
    /// detail or leaderboard call.
    /// </summary>
    public class FBTournament : MonoBehaviour {
        #region Public const values
        /// <summary>
        /// Size of the per-tournament top list. It is also reused as the number of tours per
        /// generated day, as the two-digit padding threshold in FormatTime, and as the exclusive
        /// upper bound for random level bytes.
        /// </summary>
        public const int MAX_TOUR_TOP_USER = 10;
        /// <summary>
        /// Capacity of the global all-time leaderboard stored under NODE_TOURNAMENT_TOP_ALL.
        /// </summary>
        public const int MAX_TOUR_TOP_ALL_USER = 30;
        #endregion

        #region Json Keys
        /// <summary>
        /// Field names written to and read from database dictionaries. ToDictionaryUser,
        /// ToDictionaryTopAllUser and the Parse methods must agree on them, or stored values read
        /// back as defaults.
        /// </summary>
        private const string KEY_SCORE = "score";
        private const string KEY_TOTAL_MATCHS = "totalMatchs";
        /// <summary>
        /// Root node holding the global all-time leaderboard, keyed by player id.
        /// </summary>
        private const string NODE_TOURNAMENT_TOP_ALL = "AllTournamentLeaderboard";
        /// <summary>
        /// Root node holding one config per day, keyed by the date string from
        /// DateTimeUtils.ConvertOnlyDateString.
        /// </summary>
        private const string NODE_TOURNAMENT_INFO = "TournamentInfo";
        /// <summary>
        /// Root node holding per-tournament data under date, then slot start time. Each entry has
        /// the players and rewards counters and the PlayerInfo top-list map.
        /// </summary>
        private const string NODE_TOURNAMENT_DETAIL = "TournamentDetail";
        private const string KEY_DATE = "date";
        private const string KEY_LEVEL = "level";
        private const string KEY_REWARD_PERCENTAGES = "rePercent";
        private const string KEY_REWARD_SCORES = "reScore";
        private const string KEY_REQUIRE = "req";
        private const string KEY_BONUS_TYPE = "bonusType";
        private const string KEY_START_TIME = "startTime";
        private const string KEY_NUM_TOUR = "numTour";
        private const string KEY_PLAY_DURATION = "playDur";
        private const string KEY_REWARD_DURATION = "rewardDur";
        private const string KEY_WAIT_NEXT_DURATION = "waitDur";
        private const string KEY_TOTAL_PLAYERS = "players";
        private const string KEY_TOTAL_REWARDS = "rewards";
        private const string KEY_PLAYER_INFOS = "playerInfos";
        private const string NODE_PLAYER_INFOS = "PlayerInfo";
        private const string KEY_ID = "id";
        private const string KEY_NICKNAME = "nickname";
        private const string KEY_WAVE = "wave";
        private const string KEY_MATCH_TIME = "maTime";
        #endregion

        #region Tournament Reward Info
        /// <summary>
        /// 25
        /// 12
        /// 10
        /// 10
        /// 9
        /// 8
        /// 8
        /// 7
        /// 6
        /// 5
        /// </summary>
        private float[] rewardPercentage = { 25f, 12f, 10f, 10f, 9f, 8f, 8f, 7f, 6f, 5f };
        /// <summary>
        /// 100
        /// 30
        /// 20
        /// 15
        /// 14
        /// 13
        /// 12
        /// 11
        /// 10
        /// 9
        /// </summary>
        private float[] rewardScore = { 100f, 30f, 20f, 15f, 14f, 13f, 12f, 11f, 10f, 9f };
        /// <summary>
        /// 3
        /// 2
        /// 1
        /// 2
        /// 2
        /// 2
        /// 1
        /// 1
        /// 1
        /// 1
        /// </summary>
        private int[] rewardChess = { 3, 2, 1, 2, 2, 2, 1, 1, 1, 1 };
        /// <summary>
        /// Epic
        /// Epic
        /// Epic
        /// Normal
        /// Normal
        /// Normal
        /// Normal
        /// Normal
        /// Normal
        /// Normal
        /// </summary>
        private ChessType[] rewardChessType = { ChessType.Epic, ChessType.Epic, ChessType.Epic, ChessType.Normal, ChessType.Normal, ChessType.Normal, ChessType.Normal, ChessType.Normal, ChessType.Normal, ChessType.Normal };

        #endregion

        /// <summary>
        /// Seconds ICheckConnectToFirebase waits before it reports the init result.
        /// </summary>
        private int checkWaitTimeOut = 10;
        /// <summary>
        /// Reward rows for the current top list, one per ranked entry up to ten.
        /// ParseNewestRewardInfo rebuilds it and UITourInfo passes it to listeners.
        /// </summary>
        private List<RewardInfo> rewardInfos = new List<RewardInfo>();
        /// <summary>
        /// Cache of the sorted global leaderboard. ReadTopAllTournamentUser returns it without a
        /// reload, and Claim refreshes it.
        /// </summary>
        private List<TopPlayerInfo> mTopPlayerInfo = new List<TopPlayerInfo>();

        #region Event Listenner
        /// <summary>
        /// Raised when a countdown clock times out, with the boundary that was crossed.
        /// </summary>
        public OnTournamentEvent OnTournamentEvent;
        public OnTournamentStateChange OnTournamentStateChange;
        /// <summary>
        /// Per-tick callbacks that forward the clock's formatted text for the end, start and reward
        /// countdowns.
        /// </summary>
        public TimeTickEvent onEndTimeTickEvent;
        public TimeTickEvent onStartTimeTickEvent;
        public TimeTickEvent onRewardTimeTickEvent;
        #endregion

        /// <summary>
        /// Clocks are created lazily, at most one per kind. Later passes of FireEventCountDown
        /// restart the existing instance.
        /// </summary>
        private CountDownClock onEndEventClock;
        private CountDownClock onStartEventClock;
        private CountDownClock onRewardEventClock;

        /// <summary>
        /// The local player's id, nickname, best wave and match time. This is the record written
        /// into the per-tournament top list. ParsePlayerInfos can replace it with the server copy.
        /// </summary>
        private PlayerInfo mAsynPlayerInfo;
        /// <summary>
        /// The local player's entry for the global leaderboard. Its score is the locally
        /// accumulated total score.
        /// </summary>
        private TopPlayerInfo mAsynTopUserInfo;

        private TournamentConfig mTournamentConfig;
        private TournamentDetail mTournamentDetail;
        private TournamentTimeInfo mTournamentTimeInfo;
        /// <summary>
        /// All time slots of the loaded day, built only when numTour is positive. FindTourByState
        /// searches it, and it stays null if the config failed or has no tours.
        /// </summary>
        private TournamentTimeInfo[] mTournamentTimeInfos;
        private RewardInfo mRewardInfo;

        /// <summary>
        /// Set on the first Init call that has a non-empty id. It guards one-time work: halving the
        /// reward shares, Firebase setup and the connection check.
        /// </summary>
        private bool isInited = false;
        /// <summary>
        /// The two request flags decide whether Init reloads the config or only re-fires the cached
        /// state. NeedReloadTournamentState clears both after a pause.
        /// </summary>
        private bool isConfigRequestCompleted = false;
        private bool isRequestingConfig = false;
        private bool isPause = false;

        /// <summary>
        /// Lowest wave in the full top list, as last reported by AddOrUpdateTopTournamentUser. A
        /// result below it skips the server transaction.
        /// </summary>
        private int minBestWave = 0;
        /// <summary>
        /// Lowest global leaderboard score, persisted through SaveLocalMinBestScore. Claim only
        /// tries the global leaderboard when the new total reaches it.
        /// </summary>
        private int minBestScore;

        /// <summary>
        /// Factor applied once to every reward percentage in Init before rounding. For example, the
        /// 10 percent entries become 5.
        /// </summary>
        public const float DEGREASE_REWARD_PERCENTAGE = .5f;

        /// <summary>
        /// Lazy singleton. It uses an existing component in the scene if there is one, otherwise it
        /// creates a GameObject that survives scene loads.
        /// </summary>
        private static FBTournament mInstance = null;
        public static FBTournament Instance {
            get {
                if (mInstance == null) {
                    mInstance = FindObjectOfType<FBTournament>();
                    if (mInstance == null) {
                        GameObject obj = new GameObject("[ElbeRix]");
                        DontDestroyOnLoad(obj);
                        mInstance = obj.AddComponent<FBTournament>();
                    }
                }
                return mInstance;
            }
        }

        /// <summary>
        /// An empty id fails at once with false and changes nothing. Otherwise the player records
        /// are rebuilt from PlayerPrefs on every call, so a later call can change the nickname.
        /// </summary>
        public void Init(string FIREBASE_URL, string id, string nickname, Action<bool> OnInitComplete = null, bool createDatabse = false) {
            if (string.IsNullOrEmpty(id)) {
                if (OnInitComplete != null) {
                    OnInitComplete(false);
                }
                return;
            }
            // Restores the global leaderboard threshold saved by an earlier Claim. It is 0 when
            // nothing has been saved.
            minBestScore = GetLocalMinBestScore();
            mAsynPlayerInfo = new PlayerInfo(id, nickname, GetLocalSaveWave(), GetLocalSaveMatchTime());
            // The leaderboard entry copies id and nickname, and takes its score from the stored
            // total score.
            mAsynTopUserInfo = ParseLeaderUser(mAsynPlayerInfo);

            // The !isInited condition limits this loop to the first successful Init, so repeated
            // calls do not halve the shares again.
            for (int i = 0; !isInited && i < rewardPercentage.Length; i++) {
                rewardPercentage[i] = rewardPercentage[i] * DEGREASE_REWARD_PERCENTAGE;
                rewardPercentage[i] = Mathf.Round(rewardPercentage[i]);
            }
            // Only the first call starts the internet time sync, the Firebase dependency check and
            // the timed connection report. The OnInitComplete of later calls is never invoked.
            if (!isInited) {
                isInited = true;
                AsynDateTime.Instance.AsynInternetTime();

                Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
                // If dependencies are missing, the fix-up runs asynchronously and the database URL
                // is set only if the recheck reports Available. The config request below can start
                // before that.
                dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                if (dependencyStatus != Firebase.DependencyStatus.Available) {
                    Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                        dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                        if (dependencyStatus == Firebase.DependencyStatus.Available) {
                            InitializeFirebase(FIREBASE_URL);
                        }
                    });
                } else {
                    InitializeFirebase(FIREBASE_URL);
                }
                // The outcome reaches OnInitComplete only after the fixed wait, whatever the speed
                // of the config request.
                StartCoroutine(ICheckConnectToFirebase(OnInitComplete));
            }
            // A fresh Init, or one after a pause cleared the flags, requests the config. Otherwise
            // the already loaded state is re-sent to OnTournamentStateChange.
            if (!isRequestingConfig && !isConfigRequestCompleted) {
                LoadCurrentScate(createDatabse);
            } else {
                FireTournamentStateLoadedEvent();
            }
        }

        /// <summary>
        /// After checkWaitTimeOut seconds this reports true if a config was parsed. Otherwise it
        /// reports whether the request finished, which is true even when the request found no data.
        /// </summary>
        private IEnumerator ICheckConnectToFirebase(Action<bool> OnInitComplete) {
            yield return new WaitForSeconds(checkWaitTimeOut);
            if (mTournamentConfig != null) {
                if (OnInitComplete != null) {
                    OnInitComplete(true);
                }
            } else {
                if (OnInitComplete != null) {
                    OnInitComplete(isConfigRequestCompleted);
                }
            }
        }

        /// <summary>
        /// Sets the editor database URL to the given value first. If the app options carry their
        /// own URL, that one replaces it.
        /// </summary>
        private void InitializeFirebase(string FIREBASE_URL) {
            var app = Firebase.FirebaseApp.DefaultInstance;
            FirebaseEditorExtensions.SetEditorDatabaseUrl(app, FIREBASE_URL);
            if (app.Options.DatabaseUrl != null)
                FirebaseEditorExtensions.SetEditorDatabaseUrl(app, app.Options.DatabaseUrl);
        }


        /// <summary>
        /// The three tick forwarders are handed to CountDownClock, so they stay silent when no
        /// listener is attached.
        /// </summary>
        private void onRewardTimeTickEventFire(string data) {
            if (onRewardTimeTickEvent != null) {
                onRewardTimeTickEvent(data);
            }
        }

        private void onStartTimeTickEventFire(string data) {
            if (onStartTimeTickEvent != null) {
                onStartTimeTickEvent(data);
            }
        }

        private void onEndTimeTickEventFire(string data) {
            if (onEndTimeTickEvent != null) {
                onEndTimeTickEvent(data);
            }
        }

        /// <summary>
        /// Each timeout handler announces the crossed boundary and then re-runs FireEventCountDown.
        /// That picks the slot now in force and starts the next clock, which chains start, reward
        /// and end.
        /// </summary>
        void OnStartEventFire() {
            if (OnTournamentEvent != null) {
                OnTournamentEvent(EventFireState.StartTournament);
            }
            FireEventCountDown();
        }

        void OnEndEventFire() {
            if (OnTournamentEvent != null) {
                OnTournamentEvent(EventFireState.EndTournament);
            }
            FireEventCountDown();
        }

        void OnRewardEventFire() {
            if (OnTournamentEvent != null) {
                OnTournamentEvent(EventFireState.StartReward);
            }
            FireEventCountDown();
        }


        /// <summary>
        /// With createData set, this seeds the database with generated configs starting from a
        /// hard-coded day and loads nothing. Otherwise it reads today's config and starts the
        /// countdown chain.
        /// </summary>
        void LoadCurrentScate(bool createData) {
            if (createData) {
                DateTime now = new DateTime(2017, 10, 28);
                CreateTournamentConfig(now, 01, 00, 360);
            } else {
                // Marks a request in flight so a repeated Init during the read re-fires the event
                // instead of starting a second read.
                isRequestingConfig = true;
                ReadTournamentConfig((bool success) => {
                    isRequestingConfig = false;
                    isConfigRequestCompleted = true;
                    if (success) {
                        // A day whose config has zero tours is reported as Ended, as is a failed
                        // read.
                        if (mTournamentConfig.numTour > 0) {
                            FireEventCountDown();
                        } else {
                            if (OnTournamentStateChange != null) {
                                OnTournamentStateChange(EventState.Ended);
                            }
                        }
                    } else {
                        if (OnTournamentStateChange != null) {
                            OnTournamentStateChange(EventState.Ended);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Chooses the time slot to track in priority order: OnGoing, then OnRewarding, then
        /// Coming, then Ended. It then fetches that slot's detail and counts down to its next
        /// boundary.
        /// </summary>
        private void FireEventCountDown() {
            mTournamentTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.OnGoing);
            string currentTourId = PlayerPrefs.GetString("currentTourId", string.Empty);
            // PlayerPrefs remember the start time of the last ongoing slot. Meeting a different
            // ongoing slot means a new tournament, so claim, top-list and wave state from the old
            // one are wiped.
            if (!string.IsNullOrEmpty(currentTourId) && mTournamentTimeInfo != null && !mTournamentTimeInfo.start.Equals(currentTourId)) {
                ResetAllPlayerState();
            }

            if (mTournamentTimeInfo != null) {
                // Recorded only for an ongoing slot, so the reset above fires at most once per new
                // tournament.
                PlayerPrefs.SetString("currentTourId", mTournamentTimeInfo.start);
            }

            // FindTourByState returns the first slot in list order that matches. With slots A
            // already ended and B coming and nothing in progress, B is chosen.
            if (mTournamentTimeInfo == null) {
                mTournamentTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.OnRewarding);
            }

            if (mTournamentTimeInfo == null) {
                mTournamentTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.Coming);
            }

            if (mTournamentTimeInfo == null) {
                mTournamentTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.Ended);
            }

            // The time is captured before the asynchronous detail read, so the remaining time is
            // measured from the moment of selection.
            if (mTournamentTimeInfo != null) {
                DateTime timeNow = AsynDateTime.Now;
                EventState state = GetEventState(mTournamentConfig, mTournamentTimeInfo);
                // Before a slot starts, and after it ends, no result from the current tournament
                // is valid, so local player state is cleared.
                if (state == EventState.Coming || state == EventState.Ended) {
                    ResetAllPlayerState();
                }
                // The state is captured once. The callback branches on it even if the read took
                // long enough for the real state to change. The callback also runs when the read
                // fails, with the previous detail still cached.
                if (state == EventState.OnGoing || state == EventState.OnRewarding || state == EventState.Coming) {
                    ReadTournamentDetail((bool success) => {
                        if (state == EventState.OnGoing) {
                            FireTournamentStateLoadedEvent();
                            if (onRewardEventClock == null) {
                                onRewardEventClock = CountDownClock.CreateClockInstance(true);
                            }

                            // An ongoing slot counts down to its reward time. An example: with the
                            // reward at a later hour, CalculateRemainTime splits the gap into the
                            // three values passed to the clock.
                            DateTime scheduledTimeEnd = DateTimeUtils.ConvertToFullDateTime(mTournamentConfig.date, mTournamentTimeInfo.reward);
                            int[] remainTime = DateTimeUtils.CalculateRemainTime(timeNow, scheduledTimeEnd);
                            onRewardEventClock.StartCountdown(remainTime[0], remainTime[1], remainTime[2], new TimeTickEvent(onRewardTimeTickEventFire), new TimeOutEvent(OnRewardEventFire));

                        } else if (state == EventState.OnRewarding) {
                            FireTournamentStateLoadedEvent();
                            if (onEndEventClock == null) {
                                onEndEventClock = CountDownClock.CreateClockInstance(true);
                            }

                            DateTime scheduledTimeEnd = DateTimeUtils.ConvertToFullDateTime(mTournamentConfig.date, mTournamentTimeInfo.end);
                            int[] remainTime = DateTimeUtils.CalculateRemainTime(timeNow, scheduledTimeEnd);
                            onEndEventClock.StartCountdown(remainTime[0], remainTime[1], remainTime[2], new TimeTickEvent(onEndTimeTickEventFire), new TimeOutEvent(OnEndEventFire));

                        } else if (state == EventState.Coming) {
                            FireTournamentStateLoadedEvent();
                            if (onStartEventClock == null) {
                                onStartEventClock = CountDownClock.CreateClockInstance(true);
                            }

                            DateTime scheduledTimeEnd = DateTimeUtils.ConvertToFullDateTime(mTournamentConfig.date, mTournamentTimeInfo.start);
                            int[] remainTime = DateTimeUtils.CalculateRemainTime(timeNow, scheduledTimeEnd);
                            onStartEventClock.StartCountdown(remainTime[0], remainTime[1], remainTime[2], new TimeTickEvent(onStartTimeTickEventFire), new TimeOutEvent(OnStartEventFire));
                        }
                    });
                } else {
                    // Tournament Ended
                    if (OnTournamentStateChange != null) {
                        OnTournamentStateChange(EventState.Ended);
                    }
                }
            } else {
                //Tournament Not Found
                if (OnTournamentStateChange != null) {
                    OnTournamentStateChange(EventState.Ended);
                }
            }
        }

        /// <summary>
        /// Returns the first slot whose computed state equals the requested one, or null for a null
        /// list or no match. It depends on mTournamentConfig for the date.
        /// </summary>
        private TournamentTimeInfo FindTourByState(TournamentTimeInfo[] tournamentTimeList, EventState state) {
            if (tournamentTimeList == null) {
                return null;
            }
            for (int i = 0; i < tournamentTimeList.Length; i++) {
                EventState curState = GetEventState(mTournamentConfig, tournamentTimeList[i]);
                if (curState == state) {
                    return tournamentTimeList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// True once this client's entry fee has been counted on the server for the current join.
        /// JoinTournament clears it and SendEndGameInfo clears it again.
        /// </summary>
        private bool IsTournamentDetailUpdated = false;

        /// <summary>
        /// Re-reads the detail, bumps the local counters by one player and one fee, then runs the
        /// server increments. The flag is set only after that completes, so SendUserMatchInfo does
        /// not count the join twice.
        /// </summary>
        public void UpdateOnlyTournamentDetail() {
            if (!IsTournamentDetailUpdated) {
                ReadTournamentDetail(
                success => {
                    // This local change is shown before the server confirms. The server counters
                    // are incremented separately and are not copied back here.
                    mTournamentDetail.players++;
                    mTournamentDetail.rewards += mTournamentConfig.req;
                    UpdateTournamentDetail(mTournamentDetail, () => {
                        IsTournamentDetailUpdated = true;
                    });
                });
            }
        }

        /// <summary>
        /// Starts a new join. The next UpdateOnlyTournamentDetail or SendUserMatchInfo will count
        /// this player and fee again.
        /// </summary>
        public void JoinTournament() {
            IsTournamentDetailUpdated = false;
        }

        /// <summary>
        /// If the join was not counted yet, the fee is counted first and the result is sent
        /// afterwards. The result always goes through SendEndGameInfo.
        /// </summary>
        public void SendUserMatchInfo(int wave, string time, Action callback) {
            if (IsTournamentDetailUpdated) {
                SendEndGameInfo(wave, time, callback);
            } else {
                // The read result is not checked. A failed read leaves the previous detail, which
                // the increments below modify.
                ReadTournamentDetail(success => {
                    mTournamentDetail.players++;
                    mTournamentDetail.rewards += mTournamentConfig.req;

                    UpdateTournamentDetail(mTournamentDetail, () => {
                        SendEndGameInfo(wave, time, callback);
                    });
                });
            }
        }

        /// <summary>
        /// Clears the join flag and saves the wave locally. The server top-list transaction runs
        /// only if the wave could place, judged against the last known lowest top wave.
        /// </summary>
        private void SendEndGameInfo(int wave, string time, Action callback) {
            IsTournamentDetailUpdated = false;
            // This runs before the transaction, because ToDictionaryUser in the transaction writes
            // mAsynPlayerInfo, whose wave only changes here when it beats the stored best.
            SaveLocalBestWave(wave, time);
            // Example: with minBestWave 8 a wave of 7 skips the server and only recomputes rewards
            // locally, while a wave of 8 or more tries to enter.
            if (wave >= minBestWave) {
                AddOrUpdateTopTournamentUser((int newestMinTopWave) => {
                    // The player is marked on top when the wave reaches the lowest wave reported
                    // by the transaction. The reported value is 0 when the list was not full. A
                    // failed transaction reports int.MaxValue, which no wave reaches.
                    if (wave >= newestMinTopWave) {
                        SavePlayerGetOnTop(true);
                    }
                    // The failure value int.MaxValue is kept out of the threshold.
                    if (newestMinTopWave != int.MaxValue) minBestWave = newestMinTopWave;
                    if (callback != null) {
                        callback();
                    }
                });
            } else {
                // Rebuilds rewards from the cached list so the shares follow the current rewards
                // total.
                ParseNewestRewardInfo(mTournamentDetail.playerInfos, mTournamentDetail.rewards);
                if (callback != null) {
                    callback();
                }
            }
        }

        /// <summary>
        /// Adds one to the server players counter and then, only after that succeeds, adds the
        /// config's req to the rewards counter. Both are transactions, so concurrent joins are not
        /// lost.
        /// </summary>
        private void UpdateTournamentDetail(TournamentDetail tournamentDetail, Action callback = null) {
            DatabaseReference mDatabase = FirebaseDatabase.DefaultInstance.GetReference(NODE_TOURNAMENT_DETAIL)
                .Child(mTournamentConfig.date).Child(mTournamentTimeInfo.start).Child(KEY_TOTAL_PLAYERS);
            // Transaction handlers can be run more than once by the client when the server value
            // changed. This one only derives the new value from the current data, so it is safe to
            // repeat.
            mDatabase.RunTransaction(mutableData => {
                mutableData.Value = Convert.ToInt32(mutableData.Value ?? 0) + 1;
                return TransactionResult.Success(mutableData);
            }).ContinueWithOnMainThread(task => {
                // On failure the callback still runs and the flag is cleared, so the count is
                // retried at the next call.
                if (task.IsFaulted) {
                    if (callback != null) {
                        callback();
                    }
                    IsTournamentDetailUpdated = false;
                } else if (task.Exception != null) {
                } else if (task.IsCompleted) {
                    // The second counter is incremented only after the first succeeded. The
                    // callback runs once this finishes, whether it succeeded or not.
                    DatabaseReference mDatabaseCopy = FirebaseDatabase.DefaultInstance.GetReference(NODE_TOURNAMENT_DETAIL)
                        .Child(mTournamentConfig.date).Child(mTournamentTimeInfo.start).Child(KEY_TOTAL_REWARDS);
                    mDatabaseCopy.RunTransaction(mutableData => {
                        mutableData.Value = Convert.ToInt32(mutableData.Value ?? 0) + mTournamentConfig.req;
                        return TransactionResult.Success(mutableData);
                    }).ContinueWithOnMainThread(task2 => {
                        if (callback != null) {
                            callback();
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Writes a zeroed players and rewards record under the slot's date and start path. The
        /// write's outcome is ignored.
        /// </summary>
        private void CreateTournamentDetail(TournamentConfig tournamentConfig, TournamentTimeInfo timeInfo) {
            string json = JsonUtility.ToJson(new TournamentDetail() {
                players = 0,
                rewards = 0
            });
            DatabaseReference mDatabase = FirebaseDatabase.DefaultInstance.GetReference(NODE_TOURNAMENT_DETAIL)
                .Child(tournamentConfig.date).Child(timeInfo.start);
            mDatabase.SetRawJsonValueAsync(json).ContinueWith(task => {
            });
        }

        /// <summary>
        /// Writes a tournament config for each of maxDate consecutive days starting at startDate,
        /// and creates an empty tournament detail for every tournament of those days.
        /// </summary>
        public void CreateTournamentConfig(DateTime startDate, int startHours, int startMinute, int maxDate) {
            // One-day step that moves startDate forward after each iteration.
            TimeSpan timePress = new TimeSpan(1, 0, 0, 0, 0);
            // Each write is asynchronous and captures its own tournamentConfig. Its slot details
            // are created only after that day's config write completes.
            for (int i = 0; i < maxDate; i++) {
                string dateCurrent = DateTimeUtils.ConvertOnlyDateString(startDate);
                string startTime = FormatTime(startHours, startMinute, 0);
                TournamentConfig tournamentConfig = new TournamentConfig();
                tournamentConfig.date = (dateCurrent);
                tournamentConfig.level = CreateLevelData();
                tournamentConfig.bonusType = BonusType.Gold.ToString();
                tournamentConfig.req = (1000);
                tournamentConfig.startTime = (startTime);
                // Every generated day has MAX_TOUR_TOP_USER tours with the play, reward and wait
                // durations below. TournamentTimeInfo.ParseList derives slot times from these
                // values.
                tournamentConfig.numTour = MAX_TOUR_TOP_USER;
                tournamentConfig.playDur = 60;
                tournamentConfig.rewardDur = 15;
                tournamentConfig.waitDur = 105;
                string json = JsonUtility.ToJson(tournamentConfig);
                DatabaseReference mDatabase = FirebaseDatabase.DefaultInstance.GetReference(NODE_TOURNAMENT_INFO).Child(tournamentConfig.date);
                mDatabase.SetRawJsonValueAsync(json).ContinueWith(task => {
                    if (task.IsFaulted) {
                    } else if (task.Exception != null) {
                    } else if (task.IsCompleted) {
                        // Slot times come from the config just written, so every detail path
                        // matches what ReadTournamentDetail looks up later.
                        TournamentTimeInfo[] timeInfos = TournamentTimeInfo.ParseList(tournamentConfig);
                        for (int j = 0; j < timeInfos.Length; j++) {
                            CreateTournamentDetail(tournamentConfig, timeInfos[j]);
                        }
                    }
                });
                // DateTime is a value type, so advancing it here does not affect the configs
                // already captured above.
                startDate = startDate + timePress;
            }
        }

        /// <summary>
        /// Pads each part below MAX_TOUR_TOP_USER, which is 10, with a leading zero. For example
        /// (1, 5, 30) gives "01:05:30".
        /// </summary>
        public static string FormatTime(int hours, int minutes, int seconds) {
            return (hours < MAX_TOUR_TOP_USER ? "0" + hours : string.Empty + hours) + (minutes < MAX_TOUR_TOP_USER ? ":0" + minutes : ":" + minutes) + (seconds < MAX_TOUR_TOP_USER ? ":0" + seconds : ":" + seconds);
        }

        /// <summary>
        /// Eighteen random level bytes for a generated config. The int overload of Random.Range
        /// excludes its upper bound, so each value is 1 to 9.
        /// </summary>
        private byte[] CreateLevelData() {
            byte[] levels = new byte[18];
            for (int i = 0; i < levels.Length; i++) {
                levels[i] = (byte)UnityEngine.Random.Range(1, MAX_TOUR_TOP_USER);
            }
            return levels;
        }

        /// <summary>
        /// Inserts or updates the local player in the slot's top list inside a transaction. The
        /// callback receives the lowest wave found when the list was full, 0 if it never scanned a
        /// full list, or int.MaxValue on failure.
        /// </summary>
        private void AddOrUpdateTopTournamentUser(Action<int> callback = null) {
            // This local variable shadows the field. It records the smallest wave met during the
            // full-list scan.
            int minBestWave = int.MaxValue;
            DatabaseReference userListRef = FirebaseDatabase.DefaultInstance.GetReference(NODE_TOURNAMENT_DETAIL)
                     .Child(mTournamentConfig.date).Child(mTournamentTimeInfo.start).Child(NODE_PLAYER_INFOS);
            userListRef.RunTransaction(mutableData => {
                // A missing node makes a new map holding only this player.
                Dictionary<string, object> dataDict = mutableData.Value as Dictionary<string, object>;
                if (dataDict == null) {
                    dataDict = new Dictionary<string, object>();
                    dataDict.Add(mAsynPlayerInfo.id, ToDictionaryUser(mAsynPlayerInfo));
                } else {
                    // An oversized list is trimmed to the best MAX_TOUR_TOP_USER by wave before
                    // membership is checked.
                    if (dataDict.Count > MAX_TOUR_TOP_USER) {
                        SortAndCutTopUser(ref dataDict);
                    }

                    // Check user existed
                    bool isUserIn = false;
                    // An existing entry is overwritten with the current local record and committed
                    // at once. This happens even if the new wave is lower than the stored one.
                    foreach (KeyValuePair<string, object> valueDict in dataDict) {
                        Dictionary<string, object> currentUserDict = valueDict.Value as Dictionary<string, object>;
                        if (Util.TryGetDictString(currentUserDict, KEY_ID).Equals(mAsynPlayerInfo.id)) {
                            isUserIn = true;
                            currentUserDict = ToDictionaryUser(mAsynPlayerInfo);
                            dataDict[mAsynPlayerInfo.id] = currentUserDict;
                            mutableData.Value = dataDict;
                            return TransactionResult.Success(mutableData);
                        }
                    }
                    // User didn't existed, check player list is full (Top 10)
                    if (mutableData.ChildrenCount >= MAX_TOUR_TOP_USER) {
                        if (!isUserIn) {
                            // Tournament rank is full. Remove last user and add new user
                            string userID = string.Empty;
                            // Finds the entry with the smallest wave. With a tie, the first one
                            // met in dictionary order is the one evicted.
                            foreach (KeyValuePair<string, object> valueDict in dataDict) {
                                Dictionary<string, object> currentUserDict = valueDict.Value as Dictionary<string, object>;
                                int currentWave = Util.TryGetDictInt(currentUserDict, KEY_WAVE);
                                if (currentWave < minBestWave) {
                                    minBestWave = currentWave;
                                    userID = Util.TryGetDictString(currentUserDict, KEY_ID);
                                }
                            }
                            // Example: if the lowest stored wave is 9 and the player has 7, the
                            // transaction aborts. With 9 or more, the lowest entry is replaced.
                            if (minBestWave > mAsynPlayerInfo.wave) {
                                return TransactionResult.Abort();
                            } else {
                                dataDict.Remove(userID);
                                dataDict.Add(mAsynPlayerInfo.id, ToDictionaryUser(mAsynPlayerInfo));
                            }
                        }
                    } else {
                        dataDict.Add(mAsynPlayerInfo.id, ToDictionaryUser(mAsynPlayerInfo));
                    }
                }
                mutableData.Value = dataDict;
                return TransactionResult.Success(mutableData);

            }).ContinueWithOnMainThread(task => {
                if (task.IsFaulted) {
                } else if (task.Exception != null) {
                } else if (task.IsCompleted) {
                    // The committed snapshot becomes the cached sorted top list, and the reward
                    // shares are recomputed from it.
                    Dictionary<string, object> data = task.Result.Value as Dictionary<string, object>;

                    mTournamentDetail.playerInfos = SortTopUser(ParsePlayerInfos(data));
                    ParseNewestRewardInfo(mTournamentDetail.playerInfos, mTournamentDetail.rewards);
                    // The list was not full, so any wave qualifies. Reporting 0 makes the caller's
                    // check pass.
                    if (minBestWave == int.MaxValue) {
                        minBestWave = 0;
                    }
                    if (callback != null) {
                        callback(minBestWave);
                    }
                    return;
                }
                // Failed or aborted outcomes reach here. An aborted transaction may still come
                // back as completed, depending on the library.
                if (callback != null) {
                    callback(int.MaxValue);
                }
            });
        }

        /// <summary>
        /// Returns the cached leaderboard unless a reload is forced or the cache is empty. A failed
        /// read, a missing node or a null callback leads to callback(null).
        /// </summary>
        public void ReadTopAllTournamentUser(Action<List<TopPlayerInfo>> callback, bool reloadFromServer) {
            if (!reloadFromServer) {
                if (mTopPlayerInfo != null && mTopPlayerInfo.Count > 0) {
                    if (callback != null) {
                        callback(mTopPlayerInfo);
                    }
                    return;
                }
            }
            FirebaseDatabase.DefaultInstance.GetReference(NODE_TOURNAMENT_TOP_ALL).GetValueAsync().ContinueWithOnMainThread(task => {
                if (task.IsFaulted) {
                } else if (task.IsCompleted) {
                    Dictionary<string, object> data = task.Result.Value as Dictionary<string, object>;
                    if (data != null) {
                        if (callback != null) {
                            // The cache is only refreshed when a callback is given, since this
                            // assignment sits inside that check.
                            mTopPlayerInfo = SortTopAllUser(ParseTopPlayer(data));
                            callback(mTopPlayerInfo);
                            return;
                        }
                    }
                } else if (task.Exception != null) {
                }
                if (callback != null) {
                    callback(null);
                }
            });
        }
        #region Leader board
        /// <summary>
        /// Replaces the map contents with the entries sorted by score and capped at
        /// MAX_TOUR_TOP_ALL_USER. The map is changed in place through the ref parameter.
        /// </summary>
        private void SortAndCutTopAllUser(ref Dictionary<string, object> userList) {
            List<TopPlayerInfo> parsedList = SortTopAllUser(ParseTopPlayer(userList));
            userList.Clear();
            for (int i = 0; i < parsedList.Count; i++) {
                if (i >= MAX_TOUR_TOP_ALL_USER) {
                    parsedList.RemoveAt(i);
                } else {
                    userList.Add(parsedList[i].id, ToDictionaryTopAllUser(parsedList[i]));

                }
            }
        }

        /// <summary>
        /// Same trimming for the per-tournament list, sorted by wave and capped at
        /// MAX_TOUR_TOP_USER.
        /// </summary>
        private void SortAndCutTopUser(ref Dictionary<string, object> userList) {
            List<PlayerInfo> parsedList = SortTopCurrentUser(ParsePlayerInfos(userList));
            userList.Clear();
            for (int i = 0; i < parsedList.Count; i++) {
                if (i >= MAX_TOUR_TOP_USER) {
                    parsedList.RemoveAt(i);
                } else {
                    userList.Add(parsedList[i].id, ToDictionaryUser(parsedList[i]));
                }
            }
        }

        /// <summary>
        /// Mirrors AddOrUpdateTopTournamentUser for the global leaderboard, comparing score instead
        /// of wave. The callback gets the lowest score found in a full list, or 0, plus the sorted
        /// list. On failure it gets (0, null).
        /// </summary>
        private void AddOrUpdateTopAllTournamentUser(Action<int, List<TopPlayerInfo>> callback = null) {
            // This shadows the field. Claim stores the reported value into the field and into
            // PlayerPrefs.
            int minBestScore = int.MaxValue;
            DatabaseReference userListRef = FirebaseDatabase.DefaultInstance.GetReference(NODE_TOURNAMENT_TOP_ALL);
            userListRef.RunTransaction(mutableData => {
                Dictionary<string, object> dataDict = mutableData.Value as Dictionary<string, object>;
                if (dataDict == null) {
                    dataDict = new Dictionary<string, object>();
                    dataDict.Add(mAsynTopUserInfo.id, ToDictionaryTopAllUser(mAsynTopUserInfo));
                } else {
                    if (dataDict.Count > MAX_TOUR_TOP_ALL_USER) {
                        SortAndCutTopAllUser(ref dataDict);
                    }

                    // Check user existed
                    bool isUserIn = false;
                    foreach (KeyValuePair<string, object> valueDict in dataDict) {
                        Dictionary<string, object> currentUserDict = valueDict.Value as Dictionary<string, object>;
                        if (Util.TryGetDictString(currentUserDict, KEY_ID).Equals(mAsynTopUserInfo.id)) {
                            isUserIn = true;
                            currentUserDict = ToDictionaryTopAllUser(mAsynTopUserInfo);
                            dataDict[mAsynTopUserInfo.id] = currentUserDict;
                            mutableData.Value = dataDict;
                            return TransactionResult.Success(mutableData);
                        }
                    }
                    // User didn't existed, check player list is full (Top 30)
                    if (mutableData.ChildrenCount >= MAX_TOUR_TOP_ALL_USER) {
                        if (!isUserIn) {
                            // Tournament rank is full. Remove last user and add new user
                            string userID = string.Empty;
                            foreach (KeyValuePair<string, object> valueDict in dataDict) {
                                Dictionary<string, object> currentUserDict = valueDict.Value as Dictionary<string, object>;
                                int currentScore = Util.TryGetDictInt(currentUserDict, KEY_SCORE);
                                if (currentScore < minBestScore) {
                                    minBestScore = currentScore;
                                    userID = Util.TryGetDictString(currentUserDict, KEY_ID);
                                }
                            }
                            if (minBestScore > mAsynTopUserInfo.score) {
                                return TransactionResult.Abort();
                            } else {
                                dataDict.Remove(userID);
                                dataDict.Add(mAsynTopUserInfo.id, ToDictionaryTopAllUser(mAsynTopUserInfo));
                            }
                        }
                    } else {
                        dataDict.Add(mAsynTopUserInfo.id, ToDictionaryTopAllUser(mAsynTopUserInfo));
                    }
                }
                mutableData.Value = dataDict;
                return TransactionResult.Success(mutableData);

            }).ContinueWithOnMainThread(task => {
                if (task.IsFaulted) {
                } else if (task.Exception != null) {
                } else if (task.IsCompleted) {
                    Dictionary<string, object> data = task.Result.Value as Dictionary<string, object>;

                    // Not being full means any score can enter, so the threshold becomes 0.
                    if (minBestScore == int.MaxValue) {
                        minBestScore = 0;
                    }
                    if (callback != null) {
                        callback(minBestScore, SortTopAllUser(ParseTopPlayer(data)));
                    }
                    return;
                }
                if (callback != null) {
                    callback(0, null);
                }
            });
        }

        #endregion

        /// <summary>
        /// Sends the full UI snapshot only when config, detail and slot are all loaded. Otherwise
        /// it reports Ended. Nothing is computed if no listener is attached.
        /// </summary>
        public void FireTournamentStateLoadedEvent() {
            if (OnTournamentStateChange != null) {
                // The state is recomputed from the current time, so it can differ from the state
                // that triggered this call.
                if (mTournamentConfig != null && mTournamentDetail != null && mTournamentTimeInfo != null) {
                    EventState eventState = GetEventState(mTournamentConfig, mTournamentTimeInfo);
                    List<PlayerInfo> players = null;
                    if (mTournamentDetail.playerInfos != null) {
                        players = ParsePlayers(mTournamentDetail.playerInfos);
                    }
                    OnTournamentStateChange(eventState, new UITourInfo(
                        mTournamentDetail.players,
                        mTournamentDetail.rewards,
                        mTournamentConfig.req,
                        ParseEnumBonusType(mTournamentConfig.bonusType),
                        mTournamentConfig.level,
                        players,
                        rewardInfos));
                } else {
                    // A missing part, such as a detail read that never succeeded, looks the same
                    // to listeners as a finished tournament.
                    OnTournamentStateChange(EventState.Ended);
                }
            }
        }

        /// <summary>
        /// Loads the config for the current day, taken from the synced time, and rebuilds the slot
        /// list. Success means only that data existed and was parsed.
        /// </summary>
        public void ReadTournamentConfig(Action<bool> callback) {
            DateTime dateTimeTaret = AsynDateTime.Now;
            // Adds ten seconds before taking the date. For example at 23:59:55 the next day's
            // config is read, as that day is about to begin.
            dateTimeTaret = dateTimeTaret + (new TimeSpan(0, 0, 0, 10));
            string dateTargetStr = DateTimeUtils.ConvertOnlyDateString(dateTimeTaret);
            FirebaseDatabase.DefaultInstance.GetReference(NODE_TOURNAMENT_INFO).Child(dateTargetStr).GetValueAsync().ContinueWithOnMainThread(task => {
                if (task.IsFaulted) {
                } else if (task.IsCompleted) {
                    Dictionary<string, object> data = task.Result.Value as Dictionary<string, object>;
                    if (data != null) {
                        mTournamentConfig = ParseTournamentConfig(data);
                        // With zero tours the old slot list is kept. LoadCurrentScate still
                        // reports Ended in that case because it checks numTour.
                        if (mTournamentConfig.numTour > 0) {
                            mTournamentTimeInfos = TournamentTimeInfo.ParseList(mTournamentConfig);
                        }
                        if (callback != null) {
                            callback(true);
                            return;
                        }
                    }
                } else if (task.Exception != null) {
                }
                if (callback != null) {
                    callback(false);
                }
            });
        }

        /// <summary>
        /// Reads the slot's counters and top list into mTournamentDetail and recomputes the reward
        /// shares. It requires mTournamentConfig and mTournamentTimeInfo, which FireEventCountDown
        /// sets.
        /// </summary>
        public void ReadTournamentDetail(Action<bool> callback) {
            FirebaseDatabase.DefaultInstance.GetReference(NODE_TOURNAMENT_DETAIL)
                .Child(mTournamentConfig.date).Child(mTournamentTimeInfo.start).GetValueAsync().ContinueWithOnMainThread(task => {
                    if (task.IsFaulted) {
                    } else if (task.IsCompleted) {
                        Dictionary<string, object> data = task.Result.Value as Dictionary<string, object>;
                        if (data != null) {
                            mTournamentDetail = ParseTournamentDetail(data);
                            // Shares follow the freshly sorted list, so rank i gets reward row i.
                            ParseNewestRewardInfo(mTournamentDetail.playerInfos, mTournamentDetail.rewards);
                            if (callback != null) {
                                callback(true);
                                return;
                            }
                        }
                    } else if (task.Exception != null) {
                    }
                    if (callback != null) {
                        callback(false);
                    }
                });
        }
        #region LocalCache

        /// <summary>
        /// Keeps only the best wave ever, both in PlayerPrefs and in memory. The match time is
        /// always overwritten with the latest value, even when the wave did not improve.
        /// </summary>
        public void SaveLocalBestWave(int newWave, string matchTime) {
            int savedWave = PlayerPrefs.GetInt(KEY_WAVE, 0);
            if (newWave > savedWave) {
                mAsynPlayerInfo.wave = newWave;
                PlayerPrefs.SetInt(KEY_WAVE, newWave);
            }
            mAsynPlayerInfo.maTime = matchTime;
            PlayerPrefs.SetString("matchTime", matchTime);
        }

        private int GetLocalSaveWave() {
            return PlayerPrefs.GetInt(KEY_WAVE, 0);
        }

        private string GetLocalSaveMatchTime() {
            return PlayerPrefs.GetString("matchTime", "00:00");
        }

        public bool checkUpdate;
        /// <summary>
        /// Always returns true. checkUpdate above is not read in this class.
        /// </summary>
        public bool MustUpdateScoreAndMatchTime() {
            return true;
        }

        public bool IsRewardClaimed {
            get { return PlayerPrefs.GetInt("claim", 0) == 1; }
        }

        /// <summary>
        /// The claim button shows only while the player is marked on top and has not claimed yet.
        /// Both flags live in PlayerPrefs, so they survive restarts until ResetAllPlayerState.
        /// </summary>
        public bool IsShowClaimButton() {
            bool isPlayerGetOnTop = GetPlayerGetOnTop();
            bool isClaimed = IsRewardClaimed;
            return isPlayerGetOnTop && !isClaimed;
        }

        /// <summary>
        /// Marks the reward claimed even when the player is not on top. Only an on-top player adds
        /// the reward score to the stored total and may enter the global leaderboard.
        /// </summary>
        public void Claim() {
            PlayerPrefs.SetInt("claim", 1);
            if (GetPlayerGetOnTop()) {
                // Requires mRewardInfo from ParseNewestRewardInfo or ResetAllPlayerState,
                // otherwise it is null.
                int newTotalScare = SaveLocalTotalScore(mRewardInfo.rewardScore);
                mAsynTopUserInfo.score = newTotalScare;
                // Example: with a stored threshold of 150 a total of 140 skips the server. When
                // the update completes, the threshold and cache take the reported values,
                // including (0, null) on failure.
                if (newTotalScare >= minBestScore) {
                    AddOrUpdateTopAllTournamentUser((int newestMinBestScore, List<TopPlayerInfo> topUser) => {
                        minBestScore = newestMinBestScore;
                        SaveLocalMinBestScore(newestMinBestScore);
                        mTopPlayerInfo = topUser;
                    });
                }
            }
        }

        /// <summary>
        /// Adds to the persisted total and returns the new sum. It is the only writer of "tscore".
        /// </summary>
        public int SaveLocalTotalScore(int additionalScore) {
            int score = PlayerPrefs.GetInt("tscore", 0);
            score = score + additionalScore;
            PlayerPrefs.SetInt("tscore", score);
            return score;
        }

        public void SaveLocalMinBestScore(int score) {
            PlayerPrefs.SetInt("mbscore", score);
        }

        public int GetLocalMinBestScore() {
            return PlayerPrefs.GetInt("mbscore", 0);
        }

        public int GetLocalTotalScare() {
            return PlayerPrefs.GetInt("tscore", 0);
        }

        /// <summary>
        /// These getters report the on-top player's reward row and fall back to zero or Normal
        /// otherwise. They require mRewardInfo to be set.
        /// </summary>
        public int MyClaimReward {
            get {
                return GetPlayerGetOnTop() ? mRewardInfo.rewardGoldOrCrystal : 0;
            }
        }

        public int RequireGoldOrCrystal {
            get {
                return mTournamentConfig.req;
            }
        }

        public int MyClaimScore {
            get {
                return GetPlayerGetOnTop() ? mRewardInfo.rewardScore : 0;
            }
        }

        public int MyClaimRewardChess {
            get {
                return GetPlayerGetOnTop() ? mRewardInfo.rewardChess : 0;
            }
        }

        public ChessType MyClaimRewardChessType {
            get {
                return GetPlayerGetOnTop() ? mRewardInfo.chessType : ChessType.Normal;
            }
        }

        public BonusType RewardBonusType {
            get { return ParseEnumBonusType(mTournamentConfig.bonusType); }
        }

        public void ResetClaimState() {
            PlayerPrefs.SetInt("claim", 0);
        }

        /// <summary>
        /// Clears the best wave and match time both in PlayerPrefs and in memory, so the next
        /// tournament starts from zero.
        /// </summary>
        public void ResetMyWave() {
            PlayerPrefs.SetInt(KEY_WAVE, 0);
            PlayerPrefs.SetString("matchTime", "00:00");
            mAsynPlayerInfo.wave = 0;
            mAsynPlayerInfo.maTime = "00:00";
        }
        #endregion

        #region Private supportive parse methoods

        /// <summary>
        /// The map layout stored per player in the top list. Its keys must match ParsePlayerInfos.
        /// </summary>
        private Dictionary<string, object> ToDictionaryUser(PlayerInfo user) {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result[KEY_ID] = user.id;
            result[KEY_NICKNAME] = user.nickname;
            result[KEY_WAVE] = user.wave;
            result[KEY_MATCH_TIME] = user.maTime;
            return result;
        }

        private Dictionary<string, object> ToDictionaryTopAllUser(TopPlayerInfo user) {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result[KEY_ID] = user.id;
            result[KEY_NICKNAME] = user.nickname;
            result[KEY_SCORE] = user.score;
            result[KEY_TOTAL_MATCHS] = user.totalMatchs;
            return result;
        }

        /// <summary>
        /// Converts a top-list map into an array in dictionary order. It also makes the matching
        /// entry the live local record, so later writes send the server's wave and match time.
        /// </summary>
        private PlayerInfo[] ParsePlayerInfos(Dictionary<string, object> userList) {
            PlayerInfo[] _topUserList = new PlayerInfo[userList.Count];
            int count = 0;
            foreach (KeyValuePair<string, object> valueDict in userList) {
                _topUserList[count] = new PlayerInfo();
                Dictionary<string, object> currentUserDict = valueDict.Value as Dictionary<string, object>;
                _topUserList[count].id = Util.TryGetDictString(currentUserDict, KEY_ID);
                _topUserList[count].nickname = Util.TryGetDictString(currentUserDict, KEY_NICKNAME);
                _topUserList[count].wave = Util.TryGetDictInt(currentUserDict, KEY_WAVE); ;
                _topUserList[count].maTime = Util.TryGetDictString(currentUserDict, KEY_MATCH_TIME); ;

                // This copy replaces mAsynPlayerInfo by reference. A local best higher than the
                // server's stays in PlayerPrefs but is not in memory.
                if (_topUserList[count].id.Equals(mAsynPlayerInfo.id)) {
                    mAsynPlayerInfo = _topUserList[count];
                }
                count++;
            }
            return _topUserList;
        }
        private TopPlayerInfo[] ParseTopPlayer(Dictionary<string, object> userList) {
            TopPlayerInfo[] _topUserList = new TopPlayerInfo[userList.Count];
            int count = 0;
            foreach (KeyValuePair<string, object> valueDict in userList) {
                _topUserList[count] = new TopPlayerInfo();
                Dictionary<string, object> currentUserDict = valueDict.Value as Dictionary<string, object>;
                _topUserList[count].id = Util.TryGetDictString(currentUserDict, KEY_ID);
                _topUserList[count].nickname = Util.TryGetDictString(currentUserDict, KEY_NICKNAME);
                _topUserList[count].score = Util.TryGetDictInt(currentUserDict, KEY_SCORE);
                _topUserList[count].totalMatchs = Util.TryGetDictInt(currentUserDict, KEY_TOTAL_MATCHS);
                count++;
            }
            return _topUserList;
        }

        /// <summary>
        /// Rebuilds one reward row per ranked player up to the ten defined rows. The local player's
        /// row, if present, becomes mRewardInfo. A null list leaves the previous rows untouched.
        /// </summary>
        private void ParseNewestRewardInfo(PlayerInfo[] playerInfos, int totalRewards) {
            if (playerInfos != null) {
                rewardInfos.Clear();
                for (int i = 0; i < playerInfos.Length; i++) {
                    // Ranks past the tenth get no row, because the reward tables have ten entries.
                    if (i < rewardScore.Length) {
                        RewardInfo rewardInfo = new RewardInfo();
                        rewardInfo.rewardScore = (int)rewardScore[i];
                        // The share is a percentage of the pooled fees, truncated to an int. For
                        // example 5 percent of 4000 is 200.
                        rewardInfo.rewardGoldOrCrystal = (int)(rewardPercentage[i] / 100f * totalRewards);
                        rewardInfos.Add(rewardInfo);

                        // The input must already be sorted by wave for the index to equal the
                        // rank. The callers pass SortTopUser output.
                        if (playerInfos[i].id.Equals(mAsynPlayerInfo.id)) {
                            mRewardInfo = new RewardInfo();
                            mRewardInfo.rewardGoldOrCrystal = (int)(rewardPercentage[i] / 100f * totalRewards);
                            mRewardInfo.rewardScore = (int)rewardScore[i];
                            mRewardInfo.rewardType = ParseEnumBonusType(mTournamentConfig.bonusType);
                            mRewardInfo.chessType = rewardChessType[i];
                            mRewardInfo.rewardChess = rewardChess[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Missing fields come back as whatever the Util helpers return for absent keys. numTour
        /// then decides whether slots are built.
        /// </summary>
        public TournamentConfig ParseTournamentConfig(Dictionary<string, object> dict) {
            TournamentConfig tournamentConfig = new TournamentConfig();
            tournamentConfig.date = Util.TryGetDictString(dict, KEY_DATE);
            tournamentConfig.bonusType = Util.TryGetDictString(dict, KEY_BONUS_TYPE);
            tournamentConfig.level = Util.TryGetDictBytes(dict, KEY_LEVEL);
            tournamentConfig.numTour = Util.TryGetDictInt(dict, KEY_NUM_TOUR);
            tournamentConfig.playDur = Util.TryGetDictInt(dict, KEY_PLAY_DURATION);
            tournamentConfig.req = Util.TryGetDictInt(dict, KEY_REQUIRE);
            tournamentConfig.rewardDur = Util.TryGetDictInt(dict, KEY_REWARD_DURATION);
            tournamentConfig.startTime = Util.TryGetDictString(dict, KEY_START_TIME);
            tournamentConfig.waitDur = Util.TryGetDictInt(dict, KEY_WAIT_NEXT_DURATION);
            return tournamentConfig;
        }

        /// <summary>
        /// The top list is sorted by wave when it exists. Without a PlayerInfo node playerInfos
        /// stays null, and FireTournamentStateLoadedEvent sends null players.
        /// </summary>
        public TournamentDetail ParseTournamentDetail(Dictionary<string, object> dict) {
            TournamentDetail tournamentDetail = new TournamentDetail();
            tournamentDetail.players = Util.TryGetDictInt(dict, KEY_TOTAL_PLAYERS);
            tournamentDetail.rewards = Util.TryGetDictInt(dict, KEY_TOTAL_REWARDS);
            // The cast gives null if the node is not a map.
            if (dict.ContainsKey(NODE_PLAYER_INFOS)) {
                Dictionary<string, object> playertInfosDict = dict[NODE_PLAYER_INFOS] as Dictionary<string, object>;
                tournamentDetail.playerInfos = SortTopUser(ParsePlayerInfos(playertInfosDict));
            }
            return tournamentDetail;
        }

        /// <summary>
        /// Only an exact match of the Gold name returns Gold. Every other string is treated as
        /// Crystal.
        /// </summary>
        private BonusType ParseEnumBonusType(string bonusType) {
            if (bonusType.Equals(BonusType.Gold.ToString())) {
                return BonusType.Gold;
            } else {
                return BonusType.Crystal;
            }
        }

        /// <summary>
        /// Builds new PlayerInfo objects, so listeners get copies separate from the cached detail.
        /// </summary>
        private List<PlayerInfo> ParsePlayers(PlayerInfo[] player) {
            List<PlayerInfo> playerInfos = new List<PlayerInfo>();
            for (int i = 0; i < player.Length; i++) {
                PlayerInfo playerInfo = new PlayerInfo(player[i].id, player[i].nickname, player[i].wave, player[i].maTime);
                playerInfos.Add(playerInfo);
            }
            return playerInfos;
        }

        /// <summary>
        /// The score comes from the stored total, not from the passed record.
        /// </summary>
        public TopPlayerInfo ParseLeaderUser(PlayerInfo userInfo) {
            TopPlayerInfo topPlayerInfo = new TopPlayerInfo(userInfo.id, userInfo.nickname);
            topPlayerInfo.score = GetLocalTotalScare();
            return topPlayerInfo;
        }

        private List<T> ParserListPlayer<T>(T[] _topUserList) {
            List<T> topUserList = new List<T>();
            for (int i = 0; i < _topUserList.Length; i++) {
                topUserList.Add(_topUserList[i]);
            }
            return topUserList;
        }

        private T[] ParserPlayerArrays<T>(List<T> _topUserList) {
            T[] topUserList = new T[_topUserList.Count];
            for (int i = 0; i < _topUserList.Count; i++) {
                topUserList[i] = _topUserList[i];
            }
            return topUserList;
        }

        /// <summary>
        /// Orders players by wave, highest first. It sorts the waves ascending, walks them from the
        /// end and takes the first remaining player with each wave. Example: waves 3, 7, 5 give the
        /// order 7, 5, 3.
        /// </summary>
        private PlayerInfo[] SortTopUser(PlayerInfo[] players) {
            List<PlayerInfo> playerList = ParserListPlayer(players);
            int[] waves = new int[playerList.Count];
            for (int i = 0; i < playerList.Count; i++) {
                waves[i] = playerList[i].wave;
            }
            // Array.Sort is ascending, which is why the picking loop indexes from the end.
            Array.Sort(waves);

            List<PlayerInfo> parsedList = new List<PlayerInfo>();
            for (int i = 0; i < waves.Length; i++) {
                for (int j = 0; j < playerList.Count; j++) {
                    // Removing the matched player stops the same entry being taken twice for equal
                    // waves. Ties keep their input order.
                    if (waves[(waves.Length - i) - 1] == playerList[j].wave) {
                        parsedList.Add(playerList[j]);
                        playerList.RemoveAt(j);
                        break;
                    }
                }
            }
            return ParserPlayerArrays(parsedList);
        }

        /// <summary>
        /// Same ordering by descending score for the global leaderboard, returned as a list.
        /// </summary>
        private List<TopPlayerInfo> SortTopAllUser(TopPlayerInfo[] players) {
            List<TopPlayerInfo> playerList = ParserListPlayer(players);
            int[] scores = new int[playerList.Count];
            for (int i = 0; i < playerList.Count; i++) {
                scores[i] = playerList[i].score;
            }

            Array.Sort(scores);

            List<TopPlayerInfo> parsedList = new List<TopPlayerInfo>();
            for (int i = 0; i < scores.Length; i++) {
                for (int j = 0; j < playerList.Count; j++) {
                    if (scores[(scores.Length - i) - 1] == playerList[j].score) {
                        parsedList.Add(playerList[j]);
                        playerList.RemoveAt(j);
                        break;
                    }
                }

            }
            return parsedList;
        }

        /// <summary>
        /// Same as SortTopUser but returns a list, used when trimming a top-list map.
        /// </summary>
        private List<PlayerInfo> SortTopCurrentUser(PlayerInfo[] players) {
            List<PlayerInfo> playerList = ParserListPlayer<PlayerInfo>(players);
            int[] waves = new int[playerList.Count];
            for (int i = 0; i < playerList.Count; i++) {
                waves[i] = playerList[i].wave;
            }
            Array.Sort(waves);
            List<PlayerInfo> parsedList = new List<PlayerInfo>();
            for (int i = 0; i < waves.Length; i++) {
                for (int j = 0; j < playerList.Count; j++) {
                    if (waves[(waves.Length - i) - 1] == playerList[j].wave) {
                        parsedList.Add(playerList[j]);
                        playerList.RemoveAt(j);
                        break;
                    }
                }
            }
            return parsedList;
        }

        public PlayerInfo AsynUserInfo {
            get { return mAsynPlayerInfo; }
        }

        #endregion

        /// <summary>
        /// Clears everything tied to a tournament: claim flag, reward rows, on-top flag and best
        /// wave. FireEventCountDown calls it on a new tournament and when no slot is in progress.
        /// </summary>
        private void ResetAllPlayerState() {
            ResetClaimState();
            mRewardInfo = new RewardInfo();
            SavePlayerGetOnTop(false);
            rewardInfos.Clear();
            ResetMyWave();
        }

        /// <summary>
        /// Persisted so the claim button and reward getters survive an app restart.
        /// </summary>
        private void SavePlayerGetOnTop(bool yes) {
            PlayerPrefs.SetInt("playerOnTop", yes ? 1 : 0);
        }

        public bool GetPlayerGetOnTop() {
            return PlayerPrefs.GetInt("playerOnTop", 0) == 1;
        }


        /// <summary>
        /// Get current state of event by comparing current time and Tournament start-end time from tournamentConfig file.
        /// </summary>
        public EventState GetEventState(TournamentConfig tournamentConfig, TournamentTimeInfo tourTime) {
            // The synced time decides the state, and the three boundaries combine the config date
            // with the slot's times.
            DateTime timeNow = AsynDateTime.Now;
            DateTime dateTimeStart = DateTimeUtils.ConvertToFullDateTime(tournamentConfig.date, tourTime.start);
            DateTime dateTimeReward = DateTimeUtils.ConvertToFullDateTime(tournamentConfig.date, tourTime.reward);
            DateTime dateTimeEnd = DateTimeUtils.ConvertToFullDateTime(tournamentConfig.date, tourTime.end);

            // The checks run in this order. A time exactly at the reward boundary matches OnGoing
            // first. For example, with a reward at 11:00, the time 11:00 is OnGoing and 11:00:01
            // is OnRewarding.
            if (DateTime.Compare(timeNow, dateTimeStart) < 0) {
                return EventState.Coming;
            }
            if (DateTime.Compare(timeNow, dateTimeEnd) > 0) {
                return EventState.Ended;
            }
            // The end time itself still counts as OnRewarding. Ended requires a time strictly
            // after it.
            if (DateTime.Compare(timeNow, dateTimeStart) >= 0 && DateTime.Compare(timeNow, dateTimeReward) <= 0) {
                return EventState.OnGoing;
            }
            if (DateTime.Compare(timeNow, dateTimeReward) >= 0 && DateTime.Compare(timeNow, dateTimeEnd) <= 0) {
                return EventState.OnRewarding;
            }
            return EventState.Ended;
        }

        /// <summary>
        /// Flips isPause on each call. When it becomes true, the request flags are cleared so the
        /// next Init reloads the config instead of reusing the cached state.
        /// </summary>
        private void OnApplicationPause() {
            isPause = !isPause;
            if (isPause) {
                NeedReloadTournamentState();
            }
        }

        private void NeedReloadTournamentState() {
            isRequestingConfig = false;
            isConfigRequestCompleted = false;
        }


        /// <summary>
        /// Updates the local nickname only.
        /// Call this method every time user rename.
        /// </summary>
        public void UpdateMyInfo(string name) {
            // Changes only the per-tournament record. The leaderboard entry built in Init keeps
            // the old nickname until Init runs again.
            if (mAsynPlayerInfo != null) {
                mAsynPlayerInfo.nickname = name;
            }
        }
    }
}
