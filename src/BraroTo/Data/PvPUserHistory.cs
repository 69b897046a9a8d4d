/*
 * Plain data record of one PvP match as seen by one user. It holds the match fields (type, bet,
 * time, play time, outcome and change), then the user's own profile fields, then the opponent
 * details and winner ids as separate lists.
 */
using System.Collections.Generic;

namespace BraroTo.Data
{
    public class PvPUserHistory
    {
        public PvPUserHistory() { }

        public string pvpId { get; set; }
        public PVPType pvpType { get; set; }
        public int bet { get; set; }
        public BetType betType { get; set; }
        public long timestamp { get; set; }
        public int playTime { get; set; }
        public bool win { get; set; }
        public int change { get; set; }

        public string id { get; set; }
        public string name { get; set; }
        public int cp { get; set; }
        public string countryCode { get; set; }
        public int bestSpaceShip { get; set; }

        /// <summary>
        /// Nothing here ties the lengths of these lists together, so code that pairs entries by
        /// index must check them.
        /// </summary>
        public List<string> opIds { get; set; }
        public List<string> opNames { get; set; }
        public List<int> opCp { get; set; }
        public List<string> opCountryCode { get; set; }
        public List<int> opBestSpaceShip { get; set; }
        public List<string> winIds { get; set; }
    }
}
