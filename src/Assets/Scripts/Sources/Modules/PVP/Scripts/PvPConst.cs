/// <summary>
/// Holds shared PvP settings: version values, retry and timing limits, super-league room codes, and
/// the short string keys that name each field in the Photon hashtables built and read elsewhere.
/// </summary>
public class PvPConst
{
    /// <summary>
    /// Unlike the const values below, version and intVersion are static fields, so code can
    /// reassign them at runtime, and a change here is not copied into callers at compile time the
    /// way a const is.
    /// </summary>
    public static string version = "1.23";
    public static int intVersion = 23;

    public const int TRY_RECONNECT_DELAY = 3;
    public const int TRY_RECONNECT_MAX = 2;
	
	public const int PLAYER_DISCONNECT_TIMEOUT = 1000;
    /// <summary>
    /// The three super-league codes sit next to each other at 10000, 10001 and 10002, one for each
    /// team layout.
    /// </summary>
    public const int SUPER_LEAGUE_ROOM_CODE_1vs1 = 10000;
    public const int SUPER_LEAGUE_ROOM_CODE_1vs3 = 10001;
    public const int SUPER_LEAGUE_ROOM_CODE_2vs2 = 10002;
    public const int REPLAY_TIMEOUT = 10;
    public const int COUNT_DOWN_ON_DEATH = 45;
    public const int OPPONENT_WAIT_LOADING_TIME_OUT = 15;
    public const int TOTAL_MATCH_TIME_IN_MINUTES = 5;
    public const int ABOVE_WAVE_TO_WIN = 6;

    /// <summary>
    /// Keys are one or two letters, which keeps the sent hashtables small. Each value must stay
    /// unique, and the sender and the receiver must agree on it. PvPPlayerData.Parse and CreateData
    /// look fields up by these strings, so changing one means a client using the old key can no
    /// longer read the field.
    /// </summary>
    public const string KEY_ROOM_FILTER = "a";
    public const string KEY_ROOM_PASSWORD = "b";
    public const string KEY_EVENT_CODE = "c";
    public const string KEY_LOAD_COMPLETED = "d";
    public const string KEY_PLAYER_DEATH = "f";
    public const string KEY_PLAYER_DATA = "g";
    public const string KEY_DEATH_PLAYER_DATA = "h";
    public const string KEY_HIGHEST_DEATH_PLAYER_DATA = "i";
    public const string KEY_REPLAY_REQUEST = "j";
    public const string KEY_ROOM_PLAYING = "k";
    public const string KEY_START_COUNTDOWN = "l";
    public const string KEY_STOP_COUNTDOWN = "m";
    public const string USER_ID_KEY = "o";
    public const string VIP_KEY = "p";
    public const string DEFEATED_KEY = "q";
    public const string MATCH_TIME_KEY = "r";
    public const string NAME_KEY = "t";
    public const string PVP_POIN_KEY = "u";
    public const string CP_KEY = "v";
    public const string WIN_PERCENTAGE_KEY = "w";
    public const string OWNER_SHIP_KEY = "x";
    public const string SHIP_SKILL_KEY = "y";
    public const string COUNTRY_CODE_KEY = "z";
    /// <summary>
    /// After "z", the keys go on with two letters, starting at "aa".
    /// </summary>
    public const string WAVE_KEY = "aa";
    public const string WAVE_TIME_KEY = "ab";
    public const string LIFE_KEY = "ac";
    public const string ID_KEY = "ad";
    public const string KEY_CHAT_CODE = "ae";
    public const string KEY_CHAT_AFTER_MATCH = "af";
    public const string KEY_REPLAY_AFTER_MATCH = "ag";
    public const string KEY_CHAT_SENDER_ID = "ah";
    public const string KEY_ARENA_WIN = "ai";
    public const string KEY_ARENA_REMAIN_HEART = "ak";
    public const string KEY_TEAM_ID = "al";
    public const string KEY_END_GAME_SYNC_DATA = "am";
    public const string KEY_REPLAY = "an";
    public const string KEY_UNLOCKED_SHIPS = "ao";
    public const string KEY_UNLOCKED_SKINS = "ap";
    public const string KEY_AVATAR_CLAN = "aq";
    public const string KEY_AVATAR_CLAN_VIP = "ar";
    public const string KEY_CLAN_NAME = "as";
    public const string KEY_WIN_POINT = "at";
    public const string KEY_SUPER_WING_PVP = "au";
}
