/*
 * Runs a timed online tournament for the local player. Init builds the player's record from saved
 * progress and reads the tournament config and reward table from the server, then
 * FireEventCountDown picks the current time slot and starts a countdown to its next boundary. Each
 * clock's completion raises OnTournamentEvent and runs FireEventCountDown again, so the handler
 * moves from Coming to OnGoing to OnRewarding and on to the next slot. Scores sent by
 * SendUserMatchInfo return the group ranking, which UpdateRewardInfo turns into per-rank rewards,
 * while local progress, the on-top flag and claim state live in PlayerPrefs. Init must run first,
 * since the other calls use the config and time slot it loads.
 */
using UnityEngine;
using BraroTo.Data;
using System;
using System.Collections.Generic;

/// <summary>
/// Container chứa quá trình chạy của giải đấu
/// </summary>
/// 
public class TournamentHandler : TSingleton<TournamentHandler>
{
    #region Properties

    //Callback mỗi khi có sự kiện diễn ra. (đầu giải, cuối giải, trao thưởng)
    public OnTournamentEvent OnTournamentEvent;

    //Callback mỗi khi có sự thay đổi trạng thái (loaded data từ sever, time thay đổi)
    public OnTournamentStateChange OnTournamentStateChange;
    //Callback mỗi lần thời gian thay đổi
    public TimeTickEvent onEndTimeTickEvent;
    /// <summary>
    /// Relays countdown text from the clock that runs toward the start time of a Coming slot.
    /// </summary>
    public TimeTickEvent onStartTimeTickEvent;
    /// <summary>
    /// Relays countdown text while a slot is OnGoing, counting toward its reward time.
    /// </summary>
    public TimeTickEvent onRewardTimeTickEvent;

    //Bộ đếm
    private CountDownClock onEndEventClock;
    /// <summary>
    /// Each clock is created on first need and then reused, and each run of FireEventCountDown
    /// restarts it with a new target time.
    /// </summary>
    private CountDownClock onStartEventClock;
    private CountDownClock onRewardEventClock;


    //user đồng bộ hệ thống
    private PlayerInfo mAsynPlayerInfo;
    /// <summary>
    /// Entry for the all-tournament leaderboard; its score is the accumulated total stored under
    /// the ttscore key.
    /// </summary>
    private TopPlayerInfo mSynTopUserInfo;

    //data cho các đường đua online
    private TournamentConfig mTourConfig;
    /// <summary>
    /// Group detail for the current slot: player count, reward pool, and playerInfos in the rank
    /// order the server sent.
    /// </summary>
    private TournamentDetail mTourDetail;
    /// <summary>
    /// The slot chosen by FireEventCountDown; its start string, together with the config date,
    /// identifies the slot in server calls and is saved as currentTourId.
    /// </summary>
    private TournamentTimeInfo mTourTimeInfo;

    //data cho toàn giải
    private TournamentTimeInfo[] mTournamentTimeInfos;
    /// <summary>
    /// Reward for the local player's rank in the current group; it is replaced by an empty
    /// RewardInfo whenever player state is reset.
    /// </summary>
    private RewardInfo mLocalPlayerRewardInfo = new RewardInfo();
    /// <summary>
    /// One entry per ranked player, up to the number of rewarded ranks, in the same order as
    /// playerInfos.
    /// </summary>
    private List<RewardInfo> rewardInfos = new List<RewardInfo>();
    /// <summary>
    /// Cached all-tournament top list, served by ReadTopAllTournamentUser until a reload is
    /// requested.
    /// </summary>
    private List<TopPlayerInfo> mTopPlayerInfo = new List<TopPlayerInfo>();

    private bool isPause = false;
    /// <summary>
    /// Rank text from the last Claim response; the cache path of ReadTopAllTournamentUser hands it
    /// back.
    /// </summary>
    private string myRank = "";

    /// <summary>
    /// Per-rank reward tables filled by ParseRewardData; index 0 is first place and the array
    /// length is the number of rewarded ranks.
    /// </summary>
    private float[] rewardPercentage;
    private float[] rewardScore;
    private int[] rewardQuality;
    private RewardType[] rewardChessType;
    public bool checkUpdate = false;
    private bool isRewarding = false;
    //data server gửi về
    private FirebaseTournament mFirebaseTour = new FirebaseTournament();
    /// <summary>
    /// League set in Init; it keys the claim flag, and rewards are computed only when it matches
    /// the league currently selected in ItemManager.
    /// </summary>
    private LeagueType myLeague;

    #endregion

    #region Public Methods

    /// <summary>
    /// The league is stored before the id is checked, so even a rejected call changes myLeague. An
    /// empty id logs an error and returns before any load starts, leaving the handler without a
    /// config. Otherwise the player record is rebuilt from the saved wave and match time, a
    /// leaderboard entry is made from it, and the config read begins.
    /// </summary>
    public void Init(string id, string userId, string nickname, LeagueType myLeague, bool createDatabase = false)
    {
        this.myLeague = myLeague;
        if (string.IsNullOrEmpty(id))
        {
            Debug.LogError(string.Format("Invalid id. id must not be null or empty!!!"));
            return;
        }

        mAsynPlayerInfo = new PlayerInfo(id, userId, nickname, GetLocalSaveWave(), GetLocalSaveMatchTime());



        mSynTopUserInfo = ParseLeaderUser(mAsynPlayerInfo);

        LoadCurrentScate();
    }

    public void JoinTournament()
    {
        // Registers entry for the current slot, identified by config date and slot start, with the
        // config's entry fee; the config load and slot choice must have finished first.
        BraroTo.RequestMananger.Instance.PlayTournament.Play(
            mTourConfig.date,
            mTourTimeInfo.start,
            mTourConfig.req,
            null
        );
        AnalysticManager.Instance.LeageTournament(ItemManager.tournamentLeague);
    }

    public void UpdateOnlyTournamentDetail()
    {
        // Refreshes only the cached detail; rewards and the local player's record are not
        // recomputed here.
        mFirebaseTour.ReadTournamentDetail(
            mTourConfig.date,
            mTourTimeInfo.start,
            delegate (TournamentDetail tourDetail)
            {
                mTourDetail = tourDetail;
            }
        );
    }

    /// <summary>
    /// Saves the result locally first, then submits it and merges the returned group ranking into
    /// the cached detail. When the response is null, the cached detail is used as the source. The
    /// callback runs after the merge, whether or not records came back.
    /// </summary>
    public void SendUserMatchInfo(int wave, string time,Action callback)
    {
        SaveLocalBestWave(wave, time);
        TournamentUserScore tournamentUserScore = new TournamentUserScore();
        tournamentUserScore.wave = wave;
        tournamentUserScore.id = mAsynPlayerInfo.id;
        tournamentUserScore.maTime = time;
        tournamentUserScore.nickname = mAsynPlayerInfo.nickname;
        BraroTo.RequestMananger.Instance.UpdateTopTournament.UpdateTournament(
            mTourConfig.date,
            mTourTimeInfo.start,
            tournamentUserScore,
            delegate (TournamentDetail tourDetail)
            {
                if (tourDetail == null)
                {
                    tourDetail = mTourDetail;
                }
                mTourDetail.rewards = tourDetail.rewards;
                mTourDetail.players = tourDetail.players;//player trong group
                if (tourDetail.records!= null)
                {
                    // minWave is the lowest wave among the rewarded ranks only. For example, with
                    // three rewarded ranks and record waves 10, 8, 5 and 4, it ends at 5, so a
                    // submitted wave of 6 sets the on-top flag.
                    int minWave = Int32.MaxValue;
                    mTourDetail.playerInfos = new PlayerInfo[tourDetail.records.Count];
                    for (var i = 0; i < tourDetail.records.Count; i++)
                    {
                        TournamentUserScore user = tourDetail.records[i];
                        mTourDetail.playerInfos[i] = new PlayerInfo();
                        mTourDetail.playerInfos[i].id = user.id;
                        mTourDetail.playerInfos[i].maTime = user.maTime;
                        mTourDetail.playerInfos[i].nickname = user.nickname;
                        mTourDetail.playerInfos[i].wave = user.wave;
                        if (i < rewardScore.Length)
                        {
                            minWave = Math.Min(minWave, user.wave);
                        }
                    }
                    // Replaces the local record with the server's entry, so the wave and time
                    // shown afterwards come from the ranking.
                    CheckSetLocalPlayerInfo(mTourDetail.playerInfos);
                    UpdateRewardInfo(mTourDetail.playerInfos, mTourDetail.rewards);
                    // The comparison is >=, so tying the lowest rewarded wave also counts as
                    // getting on top.
                    if (wave >= minWave)
                    {
                        SavePlayerGetOnTop(true);
                    }
                }
                if (callback != null)
                {
                    callback();
                }
            }
        );
    }

    /// <summary>
    /// Returns the cached list without a server call unless reloadFromServer is true or the cache
    /// is empty. On a server read, a null list keeps the old cache, and the returned rank goes to
    /// the callback but is not stored in myRank.
    /// </summary>
    public void ReadTopAllTournamentUser(Action<List<TopPlayerInfo>,string> callback, bool reloadFromServer) 
    {
        if (!reloadFromServer && mTopPlayerInfo != null && mTopPlayerInfo.Count > 0)
        {
            if (callback != null) callback(mTopPlayerInfo,myRank);
            return;
        }
        mFirebaseTour.ReadTopAllTournamentInfo(
            mAsynPlayerInfo,
            delegate (List<TopPlayerInfo> topPlayer,string rank)
            {
                if (topPlayer != null) mTopPlayerInfo = topPlayer;
                 if (callback != null) callback(mTopPlayerInfo,rank);
            }
        );
    }

    /// <summary>
    /// The button shows only when all three hold: the on-top flag is set, this league's claim flag
    /// is unset, and the league being viewed is the player's tournament league.
    /// </summary>
    public bool IsShowClaimButton() 
    {
        bool isPlayerGetOnTop = IsPlayerGetOnTop();
        bool haveClaimed = PlayerPrefs.GetInt("claim" + (int)myLeague, 0) == 1;
        bool isShowingTour = (int)ItemManager.activeTourCP == ItemManager.tournamentLeague;
        return isPlayerGetOnTop && !haveClaimed && isShowingTour;
    }

    /// <summary>
    /// Adds the rank's score to the stored total and pushes the updated leaderboard entry, caching
    /// the returned top list and rank when the response arrives. ResetAllPlayerState runs right
    /// away rather than in the callback. It clears the on-top flag, the claim flag, the cached
    /// reward and the saved wave.
    /// </summary>
    public void Claim()
    {
        PlayerPrefs.SetInt("claim" + (int)myLeague, 1);
        bool playerGetOnTop = IsPlayerGetOnTop();
        if (playerGetOnTop)
        {
            int currentScore = SaveLocalTotalScore(mLocalPlayerRewardInfo.rewardScore);
            mSynTopUserInfo.score = currentScore;
            mFirebaseTour.AddOrUpdateTopAllTournamentUser(mSynTopUserInfo,delegate(int newestMinBestScore,List<TopPlayerInfo> topUser,string rank) {
                mTopPlayerInfo = topUser;
                myRank = rank;
            });
        }
        ResetAllPlayerState();
    }
    /// <summary>
    /// Changes only the in-memory nickname; the saved name and the leaderboard entry keep their
    /// values.
    /// </summary>
    public void UpdateMyInfo(string name) {
        if (mAsynPlayerInfo != null)
        {
            mAsynPlayerInfo.nickname = name;
        }
    }

    #endregion

    #region Properties

    public PlayerInfo AsynUserInfo
    {
        get
        {
            return mAsynPlayerInfo;
        }
    }

    /// <summary>
    /// 1-based rank while the on-top flag is set, otherwise -1.
    /// </summary>
    public int MyTopPosition
    {
        get
        {
            return IsPlayerGetOnTop() ? mLocalPlayerRewardInfo.topIndex : -1;
        }
    }

    /// <summary>
    /// This getter and the reward getters that follow read the cached local reward only while the
    /// on-top flag is set; otherwise they fall back to zero, or NormalChess for the chest type.
    /// </summary>
    public int MyClaimReward
    {
        get
        {
            return IsPlayerGetOnTop() ? mLocalPlayerRewardInfo.rewardGoldOrCrystal : 0;
        }
    }

    public int RequireGoldOrCrystal
    {
        get
        {
            return mTourConfig.req;
        }
    }

    public int MyClaimScore
    {
        get
        {
            return IsPlayerGetOnTop() ? mLocalPlayerRewardInfo.rewardScore : 0;
        }
    }

    public int MyClaimRewardChess
    {
        get
        {
            return IsPlayerGetOnTop() ? mLocalPlayerRewardInfo.rewardChess : 0;
        }
    }

    public RewardType MyClaimRewardChessType
    {
        get
        {
            return IsPlayerGetOnTop() ? mLocalPlayerRewardInfo.chessType : RewardType.NormalChess;
        }
    }

    /// <summary>
    /// Derived from the config string on every read; any value other than the Gold name maps to
    /// Crystal.
    /// </summary>
    public BonusType RewardBonusType
    {
        get
        {
            return ParseEnumBonusType(mTourConfig.bonusType);
        }
    }

    #endregion


    #region private Methods
    /// <summary>
    /// Stores a single value under mbscore, which GetLocalMinBestScore reads back with 0 as the
    /// default.
    /// </summary>
    public void SaveLocalMinBestScore(int score)
    {
        PlayerPrefs.SetInt("mbscore", score);
    }

    public int GetLocalMinBestScore()
    {
        return PlayerPrefs.GetInt("mbscore", 0);
    }
    /// <summary>
    /// Running total of claimed scores; it is 0 before any claim.
    /// </summary>
    public int GetLocalTotalScare() {
        return PlayerPrefs.GetInt("ttscore",0);
    }
    /// <summary>
    /// Read-add-write on ttscore: for example, 120 stored plus 30 gives 150, which is saved and
    /// returned.
    /// </summary>
    private int SaveLocalTotalScore(int additionalScore)
    {
        int currentScore = PlayerPrefs.GetInt("ttscore",0);
        currentScore += additionalScore;
        PlayerPrefs.SetInt("ttscore", currentScore);
        return currentScore;
    }

    /// <summary>
    /// Builds one RewardInfo per player up to the number of rewarded ranks, with rank i taking the
    /// table values at index i; players beyond the table get no entry. The share is percentage/100
    /// of the pool, rounded up for the list and truncated for the player's own entry. For example,
    /// 12.5% of 99 is 12.375, which gives 13 in the list and 12 for the player before GMath.Round
    /// is applied for Gold. A null array leaves the previous list in place.
    /// </summary>
    private void UpdateRewardInfo(PlayerInfo[] playerInfos, int totalRewards)
    {
        if (playerInfos != null)
        {
            rewardInfos.Clear();
            BonusType bonusType = ParseEnumBonusType(mTourConfig.bonusType);
            for (var i = 0; i < playerInfos.Length; i++)
            {
                if (i < rewardScore.Length)
                {
                    RewardInfo info = new RewardInfo();
                    info.rewardScore = (int)rewardScore[i];
                    info.rewardGoldOrCrystal = Mathf.CeilToInt(rewardPercentage[i] / 100 * totalRewards);
                    if (bonusType == BonusType.Gold)
                    {
                        info.rewardGoldOrCrystal = GMath.Round(info.rewardGoldOrCrystal);
                    }
                    info.rewardChess = rewardQuality[i];
                    info.chessType = rewardChessType[i];
                    rewardInfos.Add(info);
                    // When the local player's id is found, their reward is rebuilt with a 1-based
                    // rank; if it is not found, the previous local reward stays.
                    if (playerInfos[i].id.Equals(mAsynPlayerInfo.id))
                    {
                        mLocalPlayerRewardInfo = new RewardInfo();
                        mLocalPlayerRewardInfo.topIndex = i + 1;
                        mLocalPlayerRewardInfo.rewardGoldOrCrystal = (int)((rewardPercentage[i] / 100f) * totalRewards);
                        mLocalPlayerRewardInfo.rewardScore = (int)rewardScore[i];
                        mLocalPlayerRewardInfo.rewardType = ParseEnumBonusType(mTourConfig.bonusType);
                        mLocalPlayerRewardInfo.chessType = rewardChessType[i];
                        mLocalPlayerRewardInfo.rewardChess = rewardQuality[i];
                        if (mLocalPlayerRewardInfo.rewardType == BonusType.Gold)
                        {
                            mLocalPlayerRewardInfo.rewardGoldOrCrystal = GMath.Round(mLocalPlayerRewardInfo.rewardGoldOrCrystal);
                        }
                    }
                }

            }
        }

    }

    /// <summary>
    /// Compares against the enum member's name, so only an exact, case-sensitive Gold string gives
    /// Gold.
    /// </summary>
    private BonusType ParseEnumBonusType(string bonusType)
    {
        if (bonusType.Equals(BonusType.Gold.ToString()))
        {
            return BonusType.Gold;
        }
        else
        {
            return BonusType.Crystal;
        }

    }

    /// <summary>
    /// Returns new PlayerInfo objects built through the constructor from each entry's id, user id,
    /// nickname, wave and time.
    /// </summary>
    private List<PlayerInfo> ParsePlayers(PlayerInfo[] player)
    {

        List<PlayerInfo> result = new List<PlayerInfo>();
        for (var i = 0; i < player.Length; i++)
        {
                PlayerInfo temp = new PlayerInfo(player[i].id, player[i].userId,player[i].nickname, player[i].wave, player[i].maTime);
                result.Add(temp);
        }
        return result;
    }

    /// <summary>
    /// Clears everything tied to one slot: the HighWaveCurrentTournament key, this league's claim
    /// flag, the on-top flag, the cached rewards, and the saved wave and time.
    /// </summary>
    private void ResetAllPlayerState()
    {
        PlayerPrefs.SetInt("HighWaveCurrentTournament", 0);
        PlayerPrefs.SetInt("claim" + (int)myLeague, 0);
        mLocalPlayerRewardInfo = new RewardInfo();
        SavePlayerGetOnTop(false);
        rewardInfos.Clear();
        ResetMyWave();
    }
    /// <summary>
    /// Zeroes both the saved values and the in-memory record, so the record created by Init must
    /// exist.
    /// </summary>
    public void ResetMyWave()
    {
        PlayerPrefs.SetInt("wave", 0);
        PlayerPrefs.SetString("matchTime", "00:00");
        mAsynPlayerInfo.wave = 0;
        mAsynPlayerInfo.maTime = "00:00";
    }

    private void SavePlayerGetOnTop(bool yes)
    {
        PlayerPrefs.SetInt("playerOnTop", yes ? 1 : 0);
    }

    public bool IsPlayerGetOnTop()
    {
        return PlayerPrefs.GetInt("playerOnTop", 0) == 1;
    }

    /// <summary>
    /// Places now against three times built from the config date and the slot's start, reward and
    /// end strings. Before start is Coming and after end is Ended. From start through reward is
    /// OnGoing, so the exact reward instant still counts as OnGoing, and after that through end is
    /// OnRewarding. For example, with start 10:00, reward 12:00 and end 13:00, 11:00 gives OnGoing,
    /// 12:30 OnRewarding and 13:01 Ended.
    /// </summary>
    private EventState GetEventState(DateTime now, TournamentConfig tournamentConfig, TournamentTimeInfo tourTime)
    {
        DateTime start = DateTimeUtils.ConvertToFullDateTime(tournamentConfig.date, tourTime.start);
        DateTime reward = DateTimeUtils.ConvertToFullDateTime(tournamentConfig.date, tourTime.reward);
        DateTime end = DateTimeUtils.ConvertToFullDateTime(tournamentConfig.date, tourTime.end);
        if (DateTime.Compare(now, start) < 0)
        {
            return EventState.Coming;
        }
        if (DateTime.Compare(now, end) > 0)
        {
            return EventState.Ended;
        }
        if (DateTime.Compare(now, start) >= 0 && DateTime.Compare(now, reward) <= 0)
        {
            return EventState.OnGoing;
        }
        if (DateTime.Compare(now, reward) >= 0 && DateTime.Compare(now, end) <= 0)
        {
            return EventState.OnRewarding;
        }
        return EventState.Ended;
    }

    void OnApplicationPause()
    {
        isPause = !isPause;
    }

    /// <summary>
    /// Chooses the slot to track by priority: OnGoing, then OnRewarding, Coming and Ended, taking
    /// the first match in list order for each. An OnGoing slot whose start differs from the saved
    /// currentTourId means a new slot began, so player state is reset and the new id is saved. A
    /// countdown then starts toward the chosen slot's next boundary, or listeners are told Ended
    /// when no slot is live.
    /// </summary>
    private void FireEventCountDown()
    {
        mTourTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.OnGoing);
        string currentTourStart = PlayerPrefs.GetString("currentTourId", String.Empty);
        if (!String.IsNullOrEmpty(currentTourStart) && mTourTimeInfo != null && !mTourTimeInfo.start.Equals(currentTourStart))
        {
            ResetAllPlayerState();
        }
        if (mTourTimeInfo != null)
        {
            PlayerPrefs.SetString("currentTourId", mTourTimeInfo.start);
        }
        if (mTourTimeInfo == null)
        {
            mTourTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.OnRewarding);
        }
        if (mTourTimeInfo == null)
        {
            mTourTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.Coming);
        }
        if (mTourTimeInfo == null)
        {
            mTourTimeInfo = FindTourByState(mTournamentTimeInfos, EventState.Ended);
        }
        if (mTourTimeInfo != null)
        {
            DateTime now = AsynDateTime.Now;
            EventState eventState = GetEventState(now, mTourConfig, mTourTimeInfo);
            // Coming and Ended slots carry no results, so local progress is cleared; a Coming slot
            // still goes on to start its clock below.
            if (eventState == EventState.Coming || eventState == EventState.Ended)
            {
                ResetAllPlayerState();
            }
            if (eventState == EventState.OnGoing || eventState == EventState.OnRewarding
                || eventState == EventState.Coming)
            {
                if (eventState == EventState.Coming)
                {
                    if (onStartEventClock == null)
                    {
                        onStartEventClock = CountDownClock.CreateClockInstance(true);
                    }
                    DateTime start = DateTimeUtils.ConvertToFullDateTime(mTourConfig.date, mTourTimeInfo.start);
                    onStartEventClock.StartCountDown(start, onStartTimeTickEventFire, OnStartEventFire);
                    // Fired without reading the slot's detail, so listeners get Ended with no info
                    // unless an earlier read left mTourDetail set.
                    FireTournamentStateLoadedEvent();
                }
                else
                {
                    // OnGoing and OnRewarding read the group detail first, and the clock and the
                    // state event start inside the callback, after the detail and rewards are
                    // updated.
                    mFirebaseTour.ReadTournamentDetail(
                        mTourConfig.date,
                        mTourTimeInfo.start,
                        delegate (TournamentDetail tourDetail)
                        {
                            mTourDetail = tourDetail;
                            CPRange cpRange = (CPRange)ItemManager.tournamentLeague;
                            // Rewards are computed only when the handler's league equals the
                            // league selected in ItemManager, but the detail itself is cached
                            // either way.
                            if (mTourDetail != null && (int)myLeague == (int)cpRange)
                            {
                                CheckSetLocalPlayerInfo(mTourDetail.playerInfos);
                                UpdateRewardInfo(mTourDetail.playerInfos, mTourDetail.rewards);
                            }
                            if (eventState == EventState.OnGoing)
                            {
                                if (onRewardEventClock == null)
                                {
                                    onRewardEventClock = CountDownClock.CreateClockInstance(true);
                                }
                                DateTime reward = DateTimeUtils.ConvertToFullDateTime(mTourConfig.date, mTourTimeInfo.reward);
                                // When the reward time is reached, OnRewardEventFire runs
                                // FireEventCountDown again, which then finds this slot in
                                // OnRewarding.
                                onRewardEventClock.StartCountDown(reward, onRewardTimeTickEventFire, OnRewardEventFire);
                                FireTournamentStateLoadedEvent();
                            }
                            else if (eventState == EventState.OnRewarding)
                            {
                                if (onEndEventClock == null)
                                {
                                    onEndEventClock = CountDownClock.CreateClockInstance(true);
                                }
                                DateTime end = DateTimeUtils.ConvertToFullDateTime(mTourConfig.date, mTourTimeInfo.end);
                                onEndEventClock.StartCountDown(end, onEndTimeTickEventFire, OnEndEventFire);
                                FireTournamentStateLoadedEvent();
                            }
                        }
                    );
                }
            }
            else
            {
                // Reached only for an Ended slot.
                ResetAllPlayerState();
                if (OnTournamentStateChange != null) OnTournamentStateChange(EventState.Ended, null);
            }
        }
        else
        {
            ResetAllPlayerState();
            if (OnTournamentStateChange != null) OnTournamentStateChange(EventState.Ended, null);
        }
    }


    /// <summary>
    /// Returns the first slot in list order whose state matches, or null; every slot is measured
    /// against the same config date.
    /// </summary>
    private TournamentTimeInfo FindTourByState(TournamentTimeInfo[] tournamentTimeList, EventState state)
    {
        if (tournamentTimeList == null) return null;
        DateTime now = AsynDateTime.Now;
        for (var i = 0; i < tournamentTimeList.Length; i++)
        {
            EventState timeState = GetEventState(now, mTourConfig, tournamentTimeList[i]);
            if (timeState == state)
            {
                return tournamentTimeList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Sizes the four tables to the number of ranks, then fills each rank from its reward list by
    /// type. A rank that lacks a type keeps 0 for it, and if a rank lists a type twice, the later
    /// amount wins. NORMAL_CHEST, EPIC_CHEST and CRYSTAL share the chest slot and are cast by
    /// numeric value into the local RewardType enum.
    /// </summary>
    private void ParseRewardData(List<TournamentReward> rankRewards)
    {
        rewardQuality = new int[rankRewards.Count];
        rewardChessType = new RewardType[rankRewards.Count];
        rewardScore = new float[rankRewards.Count];
        rewardPercentage = new float[rankRewards.Count];

        for (int i = 0; i < rankRewards.Count; i++)
        {
            for (int j = 0; j < rankRewards[i].rewards.Count; j++)
            {
                BraroTo.Data.Reward reward = rankRewards[i].rewards[j];
                switch (reward.rewardType)
                {
                    case BraroTo.Data.RewardType.PERCENT_GOLD:
                        rewardPercentage[i] = reward.amount;
                        break;
                    case BraroTo.Data.RewardType.NORMAL_CHEST:
                    case BraroTo.Data.RewardType.EPIC_CHEST:
                    case BraroTo.Data.RewardType.CRYSTAL:
                        rewardQuality[i] = (int)reward.amount;
                        rewardChessType[i] = (RewardType)reward.rewardType;
                        break;
                    case BraroTo.Data.RewardType.SCORE:
                        rewardScore[i] = reward.amount;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Config and rank rewards must arrive before any slot can be chosen. The reward tables are
    /// parsed first, then the slot list is built and the countdown started when numTour is
    /// positive. A null config or zero tours tells listeners Ended.
    /// </summary>
    private void LoadCurrentScate()
    {
        mFirebaseTour.ReadTournamentConfig(
            delegate (TournamentConfig tournamentConfig, List<BraroTo.Data.TournamentReward> rankRewards)
            {
                mTourConfig = tournamentConfig;
                if (mTourConfig != null)
                {
                    ParseRewardData(rankRewards);
                    if (mTourConfig.numTour > 0)
                    {
                        mTournamentTimeInfos = TournamentTimeInfo.ParseList(mTourConfig);
                    }
                    if (mTourConfig.numTour > 0)
                    {
                        FireEventCountDown();
                    }
                    else
                    {
                        if (OnTournamentStateChange != null) OnTournamentStateChange(EventState.Ended, null);
                    }
                }
                else
                {
                    if (OnTournamentStateChange != null) OnTournamentStateChange(EventState.Ended, null);
                }
            }
        );
    }

    /// <summary>
    /// The three tick relays forward the clock's text to whichever subscribers are attached at that
    /// moment.
    /// </summary>
    private void onRewardTimeTickEventFire(String data)
    {
        if (onRewardTimeTickEvent != null) onRewardTimeTickEvent(data);
    }

    private void onStartTimeTickEventFire(String data)
    {
        if (onStartTimeTickEvent != null) onStartTimeTickEvent(data);
    }

    private void onEndTimeTickEventFire(String data)
    {
        if (onEndTimeTickEvent != null) onEndTimeTickEvent(data);
    }

    /// <summary>
    /// Each boundary handler raises its event before re-running FireEventCountDown, so subscribers
    /// hear about the transition before the new state arrives.
    /// </summary>
    private void OnStartEventFire()
    {
        if (OnTournamentEvent != null) OnTournamentEvent(EventFireState.StartTournament);
        FireEventCountDown();
    }

    private void OnEndEventFire()
    {
        if (OnTournamentEvent != null) OnTournamentEvent(EventFireState.EndTournament);
        FireEventCountDown();
    }

    private void OnRewardEventFire()
    {
        if (OnTournamentEvent != null) OnTournamentEvent(EventFireState.StartReward);
        FireEventCountDown();
    }

    /// <summary>
    /// Replaces the local record with the server's entry for the same id; if there are duplicates,
    /// the last match wins.
    /// </summary>
    private void CheckSetLocalPlayerInfo(PlayerInfo[] playerInfos)
    {
        foreach (PlayerInfo player in playerInfos)
        {
            if (player.id.Equals(mAsynPlayerInfo.id))
            {
                mAsynPlayerInfo = player;
            }
        }
    }

    /// <summary>
    /// Sends the live state with a UI bundle only when config, detail and slot are all present;
    /// otherwise it sends Ended with null. The state is recomputed from the current time.
    /// </summary>
    private void FireTournamentStateLoadedEvent()
    {
        if (OnTournamentStateChange != null)
        {
            if (mTourConfig != null && mTourDetail != null && mTourTimeInfo != null)
            {
                DateTime now = AsynDateTime.Now;
                EventState eventState = GetEventState(now, mTourConfig, mTourTimeInfo);
                List<PlayerInfo> players = null;
                if (mTourDetail.playerInfos != null)
                {
                    players = ParsePlayers(mTourDetail.playerInfos);
                }
                OnTournamentStateChange(eventState, new UITourInfo(mTourDetail.players, mTourDetail.rewards, mTourConfig.req, ParseEnumBonusType(mTourConfig.bonusType), mTourConfig.level, players, rewardInfos));
            }
            else
            {
                OnTournamentStateChange(EventState.Ended, null);
            }
        }
    }

    #endregion

    #region Local Progress save and load

    /// <summary>
    /// Keeps the best result. A higher wave replaces the stored wave and leaves the stored time
    /// unchanged, while an equal wave keeps the larger time. Times are split on ':' and valued as
    /// the first field times 60 plus the second; for example, 01:30 is 90 and 02:05 is 125, so
    /// 02:05 wins. Each field must parse as an integer, or int.Parse throws. The time is written to
    /// PlayerPrefs in every case.
    /// </summary>
    private void SaveLocalBestWave(int newWave, string matchTime)
    {
        int latestWave = PlayerPrefs.GetInt("wave", 0);
        if (newWave > latestWave)
        {
            mAsynPlayerInfo.wave = newWave;
            PlayerPrefs.SetInt("wave", newWave);
        }
        else if (newWave == latestWave)
        {
            string[] defaultTime = mAsynPlayerInfo.maTime.Split(':');
            string[] currentTime = matchTime.Split(':');
            int defaultMinute = int.Parse(defaultTime[0]) * 60 + int.Parse(defaultTime[1]);
            int currentMinute = int.Parse(currentTime[0]) * 60 + int.Parse(currentTime[1]);
            if (defaultMinute < currentMinute)
            {
                mAsynPlayerInfo.maTime = matchTime;
            }
        }
        PlayerPrefs.SetString("matchTime", mAsynPlayerInfo.maTime);
    }

    private int GetLocalSaveWave()
    {
        return PlayerPrefs.GetInt("wave", 0);
    }

    private string GetLocalSaveMatchTime()
    {
        return PlayerPrefs.GetString("matchTime", "00:00");
    }

    /// <summary>
    /// Builds the all-tournament leaderboard entry from the player's ids, nickname and country
    /// code, with the stored total score.
    /// </summary>
    private TopPlayerInfo ParseLeaderUser(PlayerInfo userInfo)
    {
        return new TopPlayerInfo(
            userInfo.id,
            userInfo.nickname,
            userInfo.userId,
            userInfo.countryCode
        )
        {score = GetLocalTotalScare()};
    }

    #endregion

}
