/*
 * Status codes for clan operations: several names share zero for success, one and 999 mean generic
 * failure, the 100 range covers request rules, and the 1000 range covers clan and user state.
 */
namespace Clan
{
    public enum ClanStt
    {
        OK = 0,
        /// <summary>
        /// Since these aliases share zero, ToString on a success value may yield any of them, so
        /// compare values, not names.
        /// </summary>
        Okee = 0,
        CLAN_STT_OK = 0,
        SUCCESS = 0,
        ERROR = 1,
        NOK = 999,

        INVALID_PARAM = 100,
        USER_NOT_JOIN_CLAN = 101,
        FORBIDDEN_ACCESS = 102,
        LEADER_SHALL_NOT_LEAVE = 103,
        DIFFERENT_CLAN = 104,
        REACHED_LIMIT = 105,
        NOT_IN_FIRST_27_DAYS_OF_MONTH = 106,
        NOT_TIME_TO_KICK = 107,
        REQUEST_HAD_SENT_RECENTLY = 108,

        USER_HAD_JOINED_CLAN = 1000,
        CLAN_EXISTED = 1001,
        USER_NOT_FOUND = 1002,
        NOT_ENOUGH_GOLD = 1003,
        CLAN_NOT_EXIST = 1004,
        CLAN_NOT_EMPTY = 1005,
        CLAN_IS_FULL = 1006,
    }
}
