/*
 * Holds one clan PvP match as plain settable properties: the op-prefixed clan details, plus begin
 * and end times stored as long values.
 */
using UnityEngine;

namespace Clan
{
    public class ClanPvPMatch
    {
        public string matchId { get; set; }
        public int opClanId { get; set; }
        public string opClanName { get; set; }
        public int opClanAvatar { get; set; }
        public int opClanAvatarVip { get; set; }
        public long beginTime { get; set; }
        public long endTime { get; set; }
    }
}
