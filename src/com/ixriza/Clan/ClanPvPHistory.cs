/*
 * Holds one clan PvP result as plain settable properties. Each own-side field (clan, user, name,
 * cp) is paired with an op-prefixed counterpart, and a single win flag gives the outcome.
 */
using UnityEngine;

namespace Clan
{
    public class ClanPvPHistory
    {
        public string matchId { get; set; }
        public int clanId { get; set; }
        public int opClanId { get; set; }
        public string userId { get; set; }
        public string opUserId { get; set; }
        public string name { get; set; }
        public string opName { get; set; }
        public int cp { get; set; }
        public int opCp { get; set; }
        public bool win { get; set; }
        public long timestamp { get; set; }
    }
}
