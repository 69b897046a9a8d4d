/*
 * Constants for tournament scheduling and the node and key names under which tournament data is
 * stored in dictionaries and read back.
 */
using System;

public class TourConst
{
    /// <summary>
    /// A DateTime cannot be const, so this is a static field.
    /// </summary>
    public static DateTime TOUR_CONFIG_START_CREATE_DATA_DATE = new System.DateTime(2017, 10, 28);
    public const int TOUR_CONFIG_START_HOURS = 1;
    public const int TOUR_CONFIG_START_MINUTES = 0;
    public const int TOUR_CONFIG_MAX_DATE = 360;
    public const int TOUR_CONFIG_NUMBER_TOUR_PER_DAY = 10;
    /// <summary>
    /// With the reward and wait durations below, one tour cycle takes 60 + 15 + 105 = 180 minutes.
    /// </summary>
    public const int TOUR_CONFIG_TOUR_DURATION = 60;
    public const int TOUR_CONFIG_TOUR_REWARD_DURATION = 15;
    public const int TOUR_CONFIG_NEXT_TOUR_WAIT_DURATION = 105;
    public const int TOUR_CONFIG_REQUIRED_GOLD = 1000;
    public const int TOUR_CONFIG_REQUIRED_CRYSTAL = 2;
    /// <summary>
    /// Cap used by ListUtils.SortAndCutTopUser.
    /// </summary>
    public const int MAX_TOUR_TOP_USER = 10;
    public const int MAX_TOUR_TOP_ALL_USER = 30;
    /// <summary>
    /// Key strings must match between ToDictionary and Parse or values read back as whatever
    /// TourUtil returns for a missing key.
    /// </summary>
    public const string KEY_SCORE = "score";
    public const string KEY_TOTAL_MATCHS = "totalMatchs";
    public const string NODE_TOURNAMENT_TOP_ALL = "AllTournamentLeaderboard";
    public const string NODE_TOURNAMENT_INFO = "TournamentInfo";
    public const string NODE_TOURNAMENT_DETAIL = "TournamentDetail";
    public const string KEY_DATE = "date";
    public const string KEY_LEVEL = "level";
    public const string KEY_REWARD_PERCENTAGES = "rePercent";
    public const string KEY_REWARD_SCORES = "reScore";
    public const string KEY_REQUIRE = "req";
    public const string KEY_BONUS_TYPE = "bonusType";
    public const string KEY_START_TIME = "startTime";
    public const string KEY_NUM_TOUR = "numTour";
    public const string KEY_PLAY_DURATION = "playDur";
    public const string KEY_REWARD_DURATION = "rewardDur";
    public const string KEY_WAIT_NEXT_DURATION = "waitDur";
    public const string KEY_TOTAL_PLAYERS = "players";
    public const string KEY_TOTAL_REWARDS = "rewards";
    public const string KEY_PLAYER_INFOS = "playerInfos";
    /// <summary>
    /// TournamentDetail.Parse looks up this node for player entries; KEY_PLAYER_INFOS holds a
    /// different string.
    /// </summary>
    public const string NODE_PLAYER_INFOS = "PlayerInfo";
    public const string KEY_ID = "id";
    public const string KEY_NICKNAME = "nickname";
    public const string KEY_WAVE = "wave";
    public const string KEY_MATCH_TIME = "maTime";
    
}
