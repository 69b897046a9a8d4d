/*
 * Declares shared data shapes and enumerations with no behaviour: four serializable structs of
 * ids, names and Sprite references, two structs of ids and hit-point values, and many enums. Enums
 * without written values count up from 0 in declaration order, so inserting or reordering a member
 * changes every later number and changes what an unset field, always 0, reads as. Where values are
 * written out, as in LocalizationKey and ModePlay, moving lines keeps each number.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Unity serializes the public fields of a [System.Serializable] struct held as a field of a
/// serialized object, so these show in the Inspector; being a struct, assigning one copies both
/// ints.
/// </summary>
[System.Serializable]
public struct Infor1
{ 
    public int id;
    public int data;

}
/// <summary>
/// Copying this struct copies the Sprite reference, so both copies point at the same Sprite asset.
/// </summary>
[System.Serializable]
public struct InforSet1
{

    public Sprite _sprite;
}
/// <summary>
/// A copy shares the two Sprite assets but gets its own index value.
/// </summary>
[System.Serializable]
public struct InforSet2
{

    public Sprite _sprite_boder;
    public Sprite _sprite_Ìnor;
    public string name;
    public string nameindex;
    public int index;
}
[System.Serializable]
public struct InforSet3
{

    public Sprite _sprite;
    public string name;
    public string nameindex;
}
/// <summary>
/// Runs from Sale = 0 to SaleDaily = 9; default(IapStatus) is Sale, so an unset field reads as Sale
/// rather than as no status.
/// </summary>
public enum IapStatus
{
    Sale,
    StartPack,
    Card,
    UnLock,
    BuyItem,
    Event,
    Subscription,
    BestSale,
    PVPSale,
    SaleDaily
}
/// <summary>
/// NOTHING is 0, so an unset InboxItem is NOTHING; InboxItem.GOLD is 1 while LuckyType.GOLD is 0,
/// so casting between the two by number does not keep the name.
/// </summary>
public enum InboxItem
{
    NOTHING,
    GOLD,
    CRYSTAL
}
/// <summary>
/// Runs GOLD = 0 to PIECE = 10; for example NORMAL_CHEST is 7 and TICKET is 9.
/// </summary>
public enum LuckyType
{
    GOLD,
    BULLET,
    SUPER,
    LIFE,
    SHIELD,
    BOMB,
    CRYSTAL,
    NORMAL_CHEST,
    EPIC_CHEST,
    TICKET,
    PIECE
}
/// <summary>
/// Differs from PVPMode only in letter case, and C# treats the two as unrelated types; values run
/// None = 0, PVP2 = 1, PVP4 = 2, PVPTeam = 3, PVPArena = 4, PVPSuper = 5.
/// </summary>
public enum PvPMode
{
    None,
    PVP2,
    PVP4,
    PVPTeam,
    PVPArena,
    PVPSuper
}
/// <summary>
/// Both values are written out, so swapping these two lines keeps each number.
/// </summary>
public enum ImpactType
{
    BulletImpact = 0,
    DeadExplosion = 1,
}
/// <summary>
/// Implicit values run 0 to 14, so the digit in a name is not its value: SHIP4 is 7, SHIP10 is 13
/// and PIECE_10 is 14.
/// </summary>
public enum ItemChest
{
    BULLET, POWER, SHIELD,
    BOMB, HEART, CRYSTAL, GOLD,
    SHIP4, SHIP5, SHIP6, SHIP7,
    SHIP8, SHIP9, SHIP10, PIECE_10
}
/// <summary>
/// SpaceShip4 is 0 and SpaceShip10 is 6, so for every member here the value plus 4 gives the digit
/// in its name.
/// </summary>
public enum MarketPack1
{
    SpaceShip4,
    SpaceShip5,
    SpaceShip6,
    SpaceShip7,
    SpaceShip8,
    SpaceShip9,
    SpaceShip10,
}
/// <summary>
/// Power = 0 through Shield = 4; ItemChest orders these differently, with POWER at 1 and SHIELD at
/// 2, so values do not line up across the two enums.
/// </summary>
public enum MarketPack2
{
    Power,
    Super,
    Heart,
    Bomb,
    Shield,
}

/// <summary>
/// Counts from NormalChest = 0 to ClanGold15Crystal = 11; the six ClanGold members take 6 to 11,
/// the Gold variants before the Crystal ones.
/// </summary>
public enum MarketPack3
{
    NormalChest,
    EpicChest,
    DroneTicket,
    Crystal1,
    Crystal2,
    Crystal3,
    ClanGold5Gold,
	ClanGold10Gold,
	ClanGold15Gold,
	ClanGold5Crystal,
	ClanGold10Crystal,
	ClanGold15Crystal,
	
}

/// <summary>
/// Values start at 1, so default(PVPType), the value of any unset field, is 0 and matches no
/// member; Enum.IsDefined returns false for it.
/// </summary>
public enum PVPType
{
    PvP1vs1 = 1,
    PvP1vs1Super = 2,
    PvP1vs3 = 3,
    PvP1vs3Super = 4,
    PvP2vs2 = 5,
    PvP2vs2Super = 6,
    PVPArena = 7,
    PvP1vs1Chat = 8,
    PvP1vs1Clan = 9,
	PVP1vs1Random = 10,
	PVP1vs3Random = 11,
	PVP1vs1ClanTour = 12,
}
/// <summary>
/// PVPSingle is 0 and PVPTeam is 1, while PvPMode.PVPTeam is 3 and ModePlay.PvPTeam is 10, so a
/// member of that name has three different numbers across the enums.
/// </summary>
public enum PVPMode
{
    PVPSingle,
    PVPTeam
}
/// <summary>
/// Byte-backed, so each value converts to a single byte: FillRoom = 0, SerialMatching = 1,
/// RandomMatching = 2.
/// </summary>
public enum MatchmakingMode : byte
{
    FillRoom,
    SerialMatching,
    RandomMatching
}
/// <summary>
/// No member has value 1, so (LobbyType)1 is a legal but unnamed value.
/// </summary>
public enum LobbyType : byte
{
    Default = 0,
    SqlLobby = 2,
    AsyncRandomLobby = 3
}
/// <summary>
/// Others = 0 is also the value of an unset field.
/// </summary>
public enum ReceiverGroup : byte
{
    Others = 0,
    All = 1,
    MasterClient = 2
}
/// <summary>
/// None = 0 is the default; Registed = 1, Waiting = 2, OK = 3.
/// </summary>
public enum RegisterStatus
{
    None,
    Registed,
    Waiting,
    OK
}
/// <summary>
/// PENDING = 0 is the default, so an unset status reads as pending.
/// </summary>
public enum JoinClanReqStatus
{
    PENDING,
    REJECTED
}
/// <summary>
/// FriendRequest = 0 through ClanAid = 6; inserting a command in the middle renumbers every command
/// after it.
/// </summary>
public enum MessageCmd
{
    FriendRequest,
    UnFriends,
    RaisePWM,
    JointPWM,
    CancelPWM,
    Chat,
    ClanAid,    
}
/// <summary>
/// None = 0 up to Diamond = 5; LocalizationKey's title_rank_bronze to title_rank_diamond run 15 to
/// 19 in the same order, so each of Bronze to Diamond is 14 below its key.
/// </summary>
public enum PvPBadge
{
    None,
    Bronze,
    Silver,
    Gold,
    Platinum,
    Diamond
}

/// <summary>
/// Every member carries a written value equal to its position, 0 to 346 with no gaps, so the next
/// key would be 347; C# accepts duplicate values, so reusing a number makes two names compare equal
/// with no error.
/// </summary>
public enum LocalizationKey
{
    msg_restart_game_update = 0,
    msg_confirm_save_cloud = 1,
    msg_last_game_state = 2,
    msg_join_room_failed = 3,
    pvp_one_player_left_room = 4,
    msg_start_game_failed = 5,
    msg_load_game_timeout = 6,
    msg_wait_one_player_timeout = 7,
    msg_wait_one_player_timeout_find = 8,
    title_loading_tournament = 9,
    title_create_database = 10,
    title_round = 11,
    txt_defeated = 12,
    txt_disconnected = 13,
    msg_recommend_cp = 14,
    title_rank_bronze = 15,
    title_rank_silver = 16,
    title_rank_gold = 17,
    title_rank_platinum = 18,
    title_rank_diamond = 19,
    msg_check_internet = 20,
    title_achievement = 21,
    title_new_land = 22,
    msg_pass_level = 23,
    title_miniboss = 24,
    msg_defeat_boss_easy = 25,
    title_boss_slayer = 26,
    msg_defeat_boss_medium = 27,
    title_gian_buster = 28,
    msg_defeat_boss_hard = 29,
    title_ad_victoriam = 30,
    msg_get_victory_campaign = 31,
    title_cant_stop = 32,
    msg_play_endless = 33,
    title_duelist = 34,
    msg_play_pvp = 35,
    title_everyday = 36,
    msg_maximum_wave_passed = 37,
    title_wave_rider = 38,
    msg_pass_wave_campaign = 39,
    title_exterminator = 40,
    msg_kill_aliens = 41,
    title_annihilator = 42,
    msg_kill_boss = 43,
    title_addicted = 44,
    msg_use_booster = 45,
    title_armed_to_the_teeth = 46,
    msg_upgrade = 47,
    title_lucky_today = 48,
    msg_roll_lucky = 49,
    btn_done = 50,
    title_leaderboard = 51,
    btn_global = 52,
    btn_friend = 53,
    title_level = 54,
    title_star = 55,
    title_endless = 56,
    setting_sound = 57,
    setting_music = 58,
    setting_control = 59,
    setting_position = 60,
    setting_drag = 61,
    setting_touch = 62,
    setting_center = 63,
    setting_bottom = 64,
    setting_language = 65,
    btn_claim = 66,
    btn_spin = 67,
    btn_free = 68,
    btn_wait = 69,
    msg_wait = 70,
    msg_you_got = 71,
    msg_out_of_turn = 72,
    btn_starter_pack = 73,
    btn_buy = 74,
    btn_try_now = 75,
    btn_limit_lv = 76,
    title_power = 77,
    title_max = 78,
    msg_require_level = 79,
    msg_combat_power = 80,
    msg_earn_gold_campaign = 81,
    msg_earn_gold_endless = 82,
    msg_earn_gold_boss = 83,
    msg_earn_gold_pvp = 84,
    msg_get_gold_in_game = 85,
    msg_watch_video = 86,
    btn_watch = 87,
    title_king_pack = 88,
    msg_get_crystal = 89,
    title_spaceship_pack = 90,
    msg_unlocks_thunder_blade = 91,
    title_supply_pack = 92,
    msg_adds_b_hearts_shields = 93,
    title_ultra_pack = 94,
    msg_unlocks_phantom_assassin = 95,
    title_lite_pack = 96,
    msg_adds_b_hearts_gold = 97,
    title_trial_pack = 98,
    msg_add_trial = 99,
    title_breaker_pack = 100,
    msg_unlock_sound_breaker = 101,
    title_double_gold = 102,
    msg_add_booster1 = 103,
    title_super_pack = 104,
    msg_add_booster2 = 105,
    title_heart_pack = 106,
    msg_add_hearts = 107,
    title_bomb_pack = 108,
    msg_adds_bombs = 109,
    title_shield_pack = 110,
    msg_adds_shields = 111,
    btn_remove_ads = 112,
    msg_remove_ads_forever = 113,
    btn_double_gold = 114,
    msg_double_gold = 115,
    msg_get_crestals = 116,
    btn_multiplayer = 117,
    msg_each_type_pvp_double = 118,
    msg_each_type_pvp_x4 = 119,
    btn_quick_play = 120,
    btn_create_room = 121,
    btn_join_room = 122,
    msg_choose_bet_amount = 123,
    msg_enter_room_code = 124,
    msg_code_room_not_valid = 125,
    btn_join = 126,
    title_text = 127,
    btn_friends = 128,
    btn_invite_fr = 129,
    btn_campaign = 130,
    btn_endless = 131,
    msg_choose_boosters_start = 132,
    msg_highest_wave = 133,
    msg_in_this_mode_earn_gold = 134,
    btn_boss = 135,
    btn_easy = 136,
    btn_medium = 137,
    btn_hard = 138,
    msg_start_with_spaceship = 139,
    msg_not_enough_gold = 140,
    msg_not_enough_crystal = 141,
    btn_yes = 142,
    btn_no = 143,
    msg_not_enough_star = 144,
    msg_pass_hard_mode_first = 145,
    msg_pass_x_lv_campaign_first = 146,
    popup_do_you_like_game = 147,
    popup_disconnected = 148,
    popup_quit_game = 149,
    popup_buy_with = 150,
    msg_pass_campaign_lv_4_easy = 151,
    msg_payment_fail = 152,
    msg_room_not_available = 153,
    msg_require_star = 154,
    msg_coming_soon = 155,
    msg_boss_not_discovered = 156,
    msg_you_need_more_vip_point = 157,
    msg_gain_vp_every_spent = 158,
    title_benefit = 159,
    title_reward = 160,
    msg_receive_gold_daily = 161,
    msg_vip_feature = 162,
    msg_get_spin = 163,
    msg_increase_reward_limit_by_crystal = 164,
    msg_free_choose_ship = 165,
    msg_revice_more_crystal_daily = 166,
    msg_bonus_gold_boss_kille = 167,
    msg_reduce_cost_spin = 168,
    msg_get_more_chance_revive_crystal = 169,
    msg_get_more_crystal_achievenment = 170,
    msg_get_free_bomb = 171,
    msg_get_free_shield = 172,
    msg_get_free_super_booster = 173,
    msg_double_daily_reward = 174,
    msg_choose_ship_before = 175,
    msg_double_rewards_daily_tasks = 176,
    msg_time = 177,
    msg_event_coin = 178,
    msg_bonus = 179,
    msg_total_gold = 180,
    msg_gold = 181,
    msg_boss_kill = 182,
    msg_high_wave = 183,
    popup_victory = 184,
    popup_defeat = 185,
    msg_wave = 186,
    msg_award = 187,
    title_super_time_bronze = 188,
    msg_increase_super_time = 189,
    popup_you_have_this = 190,
    title_super_time_silver = 191,
    title_super_time_gold = 192,
    title_super_time_platium = 193,
    msg_find_in_event = 194,
    title_damage_bronze = 195,
    title_damage_silve = 196,
    title_damage_gold = 197,
    title_damage_platium = 198,
    msg_increase_spaceship_damage = 199,
    title_power_up_bronze = 200,
    title_power_up_silver = 201,
    title_power_up_gold = 202,
    title_power_up_platium = 203,
    msg_start_with_spaceship_power = 204,
    msg_require = 205,
    title_slowdown_bronze = 206,
    msg_slowdown_speed = 207,
    title_slowdown_silve = 208,
    title_slowdown_gold = 209,
    title_slowdown_platium = 210,
    title_bullet_slow_bronze = 211,
    msg_slowdown_bullet_speed = 212,
    title_bullet_slow_silve = 213,
    title_bullet_slow_gold = 214,
    title_bullet_slow_platium = 215,
    pvp_title_point = 216,
    title_you_has_unlock_spaceship = 217,
    title_sheildTime_bronze = 218,
    title_sheildTime_silver = 219,
    title_sheildTime_gold = 220,
    title_sheildTime_platium = 221,
    card_msg_sheildTime = 222,
    title_bombDamage_bronze = 223,
    title_bombDamage_silver = 224,
    title_bombDamage_gold = 225,
    title_bombDamage_platium = 226,
    card_msg_bombDamage = 227,
    title_lucky_ship_bronze = 228,
    title_lucky_ship_silver = 229,
    title_lucky_ship_gold = 230,
    title_lucky_ship_platium = 231,
    msg_connecting_server = 232,
    card_msg_lucky_ship = 233,
    msg_go = 234,
    msg_your_name_must_enter_first = 235,
    msg_name_have_at_least_4 = 236,
    msg_quest_completed = 237,
    title_defeat_boss_medium = 238,
    txt_liveopsBuy = 239,
    txt_success = 240,
    title_you_got_vip = 241,
    txt_restore_purchase_failded = 242,
    txt_restore_purchase_success = 243,
    title_player = 244,
    title_rewards = 245,
    title_level_with_value = 246,
    txt_rent_buy = 247,
    pvp_title_point_2 = 248,
    pvp_time_wait = 249,
    title_unlimit = 250,
    title_mode = 251,
    title_unlock = 252,
    txt_goldsub = 253,
    txt_crystalsub = 254,
    txt_legendarysub = 255,
    title_day = 256,
    title_crazy_mode = 257,
    msg_drop = 258,
    txt_crystal_pack = 259,
    txt_upto_gold = 260,
    txt_only_today = 261,
    title_bossworld2 = 262,
    txt_user = 263,
    msg_you_must_have_ship = 264,
    txt_drone_ticket = 265,
    txt_legendary_pack = 266,
    title_battlecruiser_pack = 267,
    title_milionaire_pack = 268,
    txt_buy_now = 269,
    title_congratulation = 270,
    btn_view = 271,
    txt_saveme_boss_campaign = 272,
    text_disconnect_chat_msg = 273,
    text_waiting_x_seconds = 274,
    text_noti_play_pvp1_first = 275,
    txt_cp_at_least_x = 276,
    txt_must_have_ship = 277,
    txt_notifications1 = 278,
    txt_notifications2 = 279,
    txt_notifications3 = 280,
    txt_notifications4 = 281,
    txt_notifications5 = 282,
    txt_notifications6 = 283,
    txt_notifications7 = 284,
    txt_notifications8 = 285,
    txt_notifications9 = 286,
    msg_stage = 287,
    txt_endless_points = 288,
    txt_tournament_end = 289,
    txt_collect_weeky = 290,
    txt_require_unlock = 291,
    msg_need_x_vip_point_for_vip = 292,
    title_loading = 293,
    msg_lets_try_play = 294,
    title_tournament = 295,
    btn_bossworld = 296,
    title_upgrade = 297,
    popup_require = 298,
    txt_do_you_buy_item = 299,
    msg_recommend_for_this_level = 300,
    txt_must_enter_title = 301,
    txt_mission = 302,
    /// <summary>
    /// Skin keys list each ship in turn: ship1 has four (303 to 306), ship2 to ship8 have three
    /// each, and ship9 and ship10 two each, ending at 331.
    /// </summary>
    txt_ship1_skin0 = 303,
    txt_ship1_skin1 = 304,
    txt_ship1_skin2 = 305,
    txt_ship1_skin3 = 306,
    txt_ship2_skin0 = 307,
    txt_ship2_skin1 = 308,
    txt_ship2_skin2 = 309,
    txt_ship3_skin0 = 310,
    txt_ship3_skin1 = 311,
    txt_ship3_skin2 = 312,
    txt_ship4_skin0 = 313,
    txt_ship4_skin1 = 314,
    txt_ship4_skin2 = 315,
    txt_ship5_skin0 = 316,
    txt_ship5_skin1 = 317,
    txt_ship5_skin2 = 318,
    txt_ship6_skin0 = 319,
    txt_ship6_skin1 = 320,
    txt_ship6_skin2 = 321,
    txt_ship7_skin0 = 322,
    txt_ship7_skin1 = 323,
    txt_ship7_skin2 = 324,
    txt_ship8_skin0 = 325,
    txt_ship8_skin1 = 326,
    txt_ship8_skin2 = 327,
    txt_ship9_skin0 = 328,
    txt_ship9_skin1 = 329,
    txt_ship10_skin0 = 330,
    txt_ship10_skin1 = 331,
    txt_drone1 = 332,
    txt_drone2 = 333,
    txt_drone3 = 334,
    txt_drone4 = 335,
    txt_drone5 = 336,
    txt_drone6 = 337,
    txt_drone7 = 338,
    txt_drone8 = 339,
    txt_no_skins = 340,
    txt_event_day = 341,
    txt_next_pvp_match = 342,
    msg_you_not_enough_crystal = 343,
    msg_you_not_enough_gold = 344,
    warning_not_enough_crystal = 345,
    warning_not_enough_gold = 346,
}

/// <summary>
/// Only GOLD is written out; CRYSTAL takes 1 by counting on.
/// </summary>
public enum PvPRewardType
{
    GOLD = 0,
    CRYSTAL
}

/// <summary>
/// LOSE = 0, WIN = 1, LOSE_ENDLESS = 2; an unset field reads as LOSE.
/// </summary>
public enum PopupShowAfterSale
{
    LOSE,
    WIN,
    LOSE_ENDLESS
}

/// <summary>
/// Only None = 0 is written out; the rest count on, LevelData = 1 to ResetLoadRoomCompleted = 13,
/// so inserting a member shifts later codes, for example Death would move from 8 to 9.
/// </summary>
public enum PvPSyncDataCode
{
    None = 0,
    LevelData,
    RoomDataChange,
    GameDataChange,
    LoadGamePlayCompleted,
    LoadRoomCompleted,
    ResetState,
    WinOnReachTargetFirst,
    Death,
    StartCountDown,
    StopCountDown,
    RequestReplay,
    EndGamePlayersData,
    ResetLoadRoomCompleted
}

/// <summary>
/// Disconnected = 0 is also the value of an unset field; the rest count on to WinGame = 13, with
/// LoseGame at 8.
/// </summary>
public enum PvPGameFlowEvent
{
    Disconnected = 0,
    MatchEndedWhileInBackground,
    LoadGamePlayFaildCauseTimeOut,
    StartLoadingGameScene,
    StartGame,
    WaitOptLoadingTimeOut,
    WaitOptReplayTimeOut,
    AllPlayerJoinedRoomDone,
    LoseGame,
    ReplayTimeOut,
    JoinRoomFailed,
    StartGameFailed,
    LoadingWaitingRoom,
    WinGame
}

/// <summary>
/// NONE = 0, so an unset debuff field means no debuff.
/// </summary>
public enum PlayerDebuff
{
    NONE = 0,
    Disoriented = 1,
    Jammed = 2
}

/// <summary>
/// Starts at 1, so default(PosMiniShip) is 0, which is neither LEFT nor RIGHT.
/// </summary>
public enum PosMiniShip
{
    LEFT = 1,
    RIGHT = 2
}

/// <summary>
/// Fly = 1 to Dragon = 5 with no zero member, so an unset LeagueType holds an unnamed 0.
/// </summary>
public enum LeagueType
{
    Fly = 1,
    Owl = 2,
    Hawk = 3,
    Phoenix = 4,
    Dragon = 5,
}

/// <summary>
/// Medium = 0 is the default and HERO is 3.
/// </summary>
public enum LevelCaimpaign
{
    Medium,
    Hard,
    Crazy,
    HERO
}

/// <summary>
/// All values are written out, 0 to 11; modes with matching names differ from PvPMode, for example
/// ModePlay.PvP2 is 2 but PvPMode.PVP2 is 1, and PvPArena is 9 here but 4 there.
/// </summary>
public enum ModePlay
{
    Camgpaign = 0,
    BossMode = 1,
    PvP2 = 2,
    PvP4 = 3,
    EndLess = 4,
    Tourmament = 5,
    Event = 6,
    BossWorld = 7,
    SpecialMode = 8,
    PvPArena = 9,
    PvPTeam = 10,
    ClanTour = 11
    
}

/// <summary>
/// ItemBullet = 0 through ItemSpaceShip = 5.
/// </summary>
public enum RecommentItem
{
    ItemBullet,
    ItemSuper,
    ItemHeath,
    ItemBomb,
    ItemShield,
    ItemSpaceShip
}

/// <summary>
/// Unlike the structs above it has no [System.Serializable], so Unity's Inspector does not show or
/// save it as a field.
/// </summary>
public struct MGModuleData
{
    public string id;
    public float hp;
}
/// <summary>
/// Copying an MGBossData copies id and totalHP but shares the moduleDatas array, so changing an
/// element's hp through one copy shows in the other.
/// </summary>
public struct MGBossData
{
    public string id;
    public float totalHP;
    public MGModuleData[] moduleDatas;
}
/// <summary>
/// None = 0, so an unset field takes that case; the other four count up to XYZ = 4.
/// </summary>
public enum RandomMoveCoordinates
{
    None,   // Không di chuyển
    XY,     // Di chuyển theo trục ngang và dọc (x, y)
    XZ,     // Di chuyển theo trục ngang và sâu (x, z)
    YZ,     // Di chuyển theo trục dọc và sâu (y, z)
    XYZ     // Di chuyển theo cả trục ngang, dọc và sâu (x, y, z)
}
