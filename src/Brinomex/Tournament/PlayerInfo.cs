/*
 * Holds tournament data that travels as string-keyed dictionaries. PlayerInfo and TopPlayerInfo
 * override UserBase, whose virtual CompareTo, Parse and ToDictionary otherwise return 0, null and
 * null. TournamentDetail.Parse reads the totals and passes the nested player map to
 * ParsePlayerInfoList, which builds one PlayerInfo per entry. TournamentConfig.Parse reads
 * schedule settings, and TournamentTimeInfo.ParseList expands them into consecutive start, reward
 * and end times. Both player types compare in descending order of wave or score, so an ascending
 * sort puts the best entry first.
 */
using System.Collections.Generic;

/// <summary>
/// Save player info of a tournament, if the Tournament fire base Get the PlayerInfo
/// </summary>
public class PlayerInfo : UserBase
{
    public string id;
    public string userId;
    public string nickname;
    public int wave;
    public string maTime;
    public string countryCode;
    public PlayerInfo()
    {
    }

    public PlayerInfo(string id, string userId, string nickname, int wave, string maTime)
    {
        this.id = id;
        this.userId = userId;
        this.nickname = nickname;
        this.wave = wave;
        this.maTime = maTime;
        // countryCode is not a parameter: it is taken from FlagManager, so an entry built here
        // carries the local device's country.
        countryCode = TSingleton<FlagManager>.Instance.GetMyContryCode();
    }

    /// <summary>
    /// A null argument returns 1, so null ranks below any player.
    /// </summary>
    public override int CompareTo(object obj)
    {
        if (obj == null)
        {
            return 1;
        }

        var otherPlayerInfo = obj as PlayerInfo;
        if (otherPlayerInfo != null)
        {
            // Compares the other wave against this one, which reverses the natural order. For
            // example, this wave 5 against another wave 8 gives 1, so the wave-8 player sorts
            // ahead.
            return otherPlayerInfo.wave.CompareTo(wave);
        }
        else
        {
            throw new System.ArgumentException("Object is not a PlayerInfo");
        }
    }

    /// <summary>
    /// Only id, nickname, wave and maTime are read, and the same four keys are written by
    /// ToDictionary. userId and countryCode keep whatever they held before. The call changes this
    /// instance and returns it.
    /// </summary>
    public override UserBase Parse(Dictionary<string, object> dict)
    {
        id = TourUtil.TryGetDictString(dict, TourConst.KEY_ID);
        nickname = TourUtil.TryGetDictString(dict, TourConst.KEY_NICKNAME);
        wave = TourUtil.TryGetDictInt(dict, TourConst.KEY_WAVE);
        maTime = TourUtil.TryGetDictString(dict, TourConst.KEY_MATCH_TIME);
        return this;
    }

    public override Dictionary<string, object> ToDictionary()
    {
        return new Dictionary<string, object>()
        {
            {TourConst.KEY_ID, id},
            {TourConst.KEY_NICKNAME, nickname},
            {TourConst.KEY_WAVE, wave},
            {TourConst.KEY_MATCH_TIME, maTime},
        };
    }
}

public class RewardInfo
{
    public int topIndex;
    public int rewardGoldOrCrystal;
    public int rewardScore;
    public BonusType rewardType;
    public RewardType chessType;
    public int rewardChess;

    public RewardInfo()
    {
    }
}

public class TournamentConfig
{
    public byte[] level;
    public int req;
    public string bonusType;
    public string date;
    public int numTour;
    public string startTime;
    public int playDur;
    public int rewardDur;
    public int waitDur;
    public TournamentConfig()
    {
    }
    /// <summary>
    /// Every setting is read through the TourUtil helpers with TourConst keys. level is read as raw
    /// bytes, the durations as ints and date and startTime as strings.
    /// </summary>
    public static TournamentConfig Parse(Dictionary<string, object> dict)
    {
        return new TournamentConfig()
        {
            date = TourUtil.TryGetDictString(dict, TourConst.KEY_DATE),
            bonusType = TourUtil.TryGetDictString(dict, TourConst.KEY_BONUS_TYPE),
            level = TourUtil.TryGetDictBytes(dict, TourConst.KEY_LEVEL),
            numTour = TourUtil.TryGetDictInt(dict, TourConst.KEY_NUM_TOUR),
            playDur = TourUtil.TryGetDictInt(dict, TourConst.KEY_PLAY_DURATION),
            req = TourUtil.TryGetDictInt(dict, TourConst.KEY_REQUIRE),
            rewardDur = TourUtil.TryGetDictInt(dict, TourConst.KEY_REWARD_DURATION),
            startTime = TourUtil.TryGetDictString(dict, TourConst.KEY_START_TIME),
            waitDur = TourUtil.TryGetDictInt(dict, TourConst.KEY_WAIT_NEXT_DURATION)
        };
    }
}

public class TournamentDetail
{
    public int players;
    public int rewards;
    public PlayerInfo[] playerInfos;
    public List<BraroTo.Data.TournamentUserScore> records;

    public TournamentDetail()
    {
    }

    public static TournamentDetail Parse(Dictionary<string, object> dict)
    {
        var detail = new TournamentDetail();
        detail.players = TourUtil.TryGetDictInt(dict, TourConst.KEY_TOTAL_PLAYERS);
        detail.rewards = TourUtil.TryGetDictInt(dict, TourConst.KEY_TOTAL_REWARDS);
        // A missing player node gives an empty array rather than null, so callers can iterate over
        // playerInfos without a check.
        if (dict.ContainsKey(TourConst.NODE_PLAYER_INFOS))
        {
            var playList = dict[TourConst.NODE_PLAYER_INFOS] as Dictionary<string, object>;
            detail.playerInfos = ParsePlayerInfoList(playList);
        }
        else
        {
            detail.playerInfos = new PlayerInfo[0];
        }
        return detail;
    }

    public static PlayerInfo[] ParsePlayerInfoList(Dictionary<string, object> userList)
    {
        // The array is sized to the entry count and filled in the dictionary's enumeration order.
        // The outer keys are discarded, and each id comes from its inner dictionary.
        var topPlayers = new PlayerInfo[userList.Count];
        var i = 0;
        foreach (var pair in userList)
        {
            topPlayers[i] = new PlayerInfo();
            var userInfo = pair.Value as Dictionary<string, object>;
            topPlayers[i].Parse(userInfo);
            i++;
        }
        return topPlayers;
    }
}

public class TournamentTimeInfo
{
    public string start;
    public string reward;
    public string end;
    public TournamentTimeInfo()
    {
    }

    public static TournamentTimeInfo Parse(string start, string reward, string end)
    {
        return new TournamentTimeInfo()
        {
            start = start,
            end = end,
            reward = reward
        };
    }

    /// <summary>
    /// Walks forward from date plus startTime, adding playDur, rewardDur and waitDur as minutes.
    /// For example, 10:00 with 30, 5 and 10 and numTour 2 gives 10:00/10:30/10:35, then
    /// 10:45/11:15/11:20. Only time-of-day strings are kept. A numTour of zero or less returns
    /// null.
    /// </summary>
    public static TournamentTimeInfo[] ParseList(TournamentConfig tc)
    {
        if (tc.numTour > 0)
        {
            var all = new TournamentTimeInfo[tc.numTour];
            var day = DateTimeUtils.ConvertToFullDateTime(tc.date, tc.startTime);
            for (var i = 0; i < all.Length; i++)
            {
                all[i] = new TournamentTimeInfo();
                all[i].start = DateTimeUtils.ConvertOnlyTimeToString(day);
                day = day + new System.TimeSpan(0, tc.playDur, 0);
                all[i].reward = DateTimeUtils.ConvertOnlyTimeToString(day);
                day = day + new System.TimeSpan(0, tc.rewardDur, 0);
                all[i].end = DateTimeUtils.ConvertOnlyTimeToString(day);
                day = day + new System.TimeSpan(0, tc.waitDur, 0);
            }
            return all;
        }
        return null;
    }

    /// <summary>
    /// Only the Hours, Minutes and Seconds components are used, so whole days drop out. For
    /// example, 90000 seconds is 1 day 1 hour and formats as 1 hour.
    /// </summary>
    public static string ConvertTimeToString(long totalSecs)
    {
        var ts = System.TimeSpan.FromSeconds(totalSecs);
        return CountDownClock.FormatTime(ts.Hours, ts.Minutes, ts.Seconds);
    }

    public static long ConvertStringTimeToLong(string time)
    {
        // Expects three colon-separated numeric parts. For example, "01:02:03" gives 3600 + 120 +
        // 3 = 3723. Fewer parts or non-numeric text make the indexing or int.Parse throw. The sum
        // is computed as an int and then widened to long.
        var splits = time.Split(':');
        return int.Parse(splits[0]) * 3600 + int.Parse(splits[1]) * 60 + int.Parse(splits[2]);
    }
}

public class TopPlayerInfo : UserBase
{
    public string id;
    public string userId;
    public string nickname;
    public int score;
    public string countryCode;
    /// <summary>
    /// New instances start at 1 match. Parse overwrites this with the stored value, which becomes 0
    /// if TryGetDictInt finds nothing.
    /// </summary>
    public int totalMatchs = 1;
    public TopPlayerInfo()
    {
    }

    public TopPlayerInfo(string id, string nickname, string userId, string countryCode)
    {
        this.id = id;
        this.userId = userId;
        this.nickname = nickname;
        this.countryCode = countryCode;
    }

    public override int CompareTo(object obj)
    {
        if (obj == null)
        {
            return 1;
        }

        var otherPlayerInfo = obj as TopPlayerInfo;
        if (otherPlayerInfo != null)
        {
            // Same reversed comparison as PlayerInfo, but on score, so higher scores sort first.
            return otherPlayerInfo.score.CompareTo(score);
        }
        else
        {
            throw new System.ArgumentException("Object is not a TopPlayerInfo");
        }
    }

    public override Dictionary<string, object> ToDictionary()
    {
        return new Dictionary<string, object>()
        {
            {TourConst.KEY_ID, id},
            {TourConst.KEY_NICKNAME, nickname},
            {TourConst.KEY_SCORE , score},
            {TourConst.KEY_TOTAL_MATCHS, totalMatchs},
        };
    }

    /// <summary>
    /// Reads id, nickname, score and totalMatchs. userId and countryCode are left unchanged, and
    /// the instance itself is returned.
    /// </summary>
    public override UserBase Parse(Dictionary<string, object> userDict)
    {
        id = TourUtil.TryGetDictString(userDict, "id");
        nickname = TourUtil.TryGetDictString(userDict, "nickname");
        score = TourUtil.TryGetDictInt(userDict, "score");
        totalMatchs = TourUtil.TryGetDictInt(userDict, TourConst.KEY_TOTAL_MATCHS);
        return this;
    }
}

/// <summary>
/// The defaults give no ordering and no data, so the subclasses must override all three members to
/// take part in sorting and serialization.
/// </summary>
public class UserBase : System.IComparable
{
    public UserBase()
    {
    }

    public virtual int CompareTo(object obj)
    {
        return 0;
    }

    public virtual UserBase Parse(Dictionary<string, object> userDict)
    {
        return null;
    }

    public virtual Dictionary<string, object> ToDictionary()
    {
        return null;
    }
}

public class UITourInfo
{
    public int totalUsers;
    public int totalRewards;
    public int requiredQuality;
    public BonusType bonusType;
    public byte[] levelDatas;
    public List<PlayerInfo> players;
    public List<RewardInfo> playerRewardInfos;
    /// <summary>
    /// Keeps the given lists and byte array by reference, so later changes to them by the caller
    /// also show through this object.
    /// </summary>
    public UITourInfo(int totalUsers, int totalReward, int requiredQuality, BonusType bonusType, byte[] levelDatas, List<PlayerInfo> players, List<RewardInfo> playerRewardInfos)
    {
        this.totalUsers = totalUsers;
        this.totalRewards = totalReward;
        this.requiredQuality = requiredQuality;
        this.bonusType = bonusType;
        this.levelDatas = levelDatas;
        this.players = players;
        this.playerRewardInfos = playerRewardInfos;
    }
}
