/*
 * Clan profile record as returned by the server: identity, appearance fields, joining rules,
 * pooled point and gold, and member counts.
 */
namespace Clan
{
    public class ClanInfo
    {
        public ClanInfo() {

        }

        public int clanId { get; set; }
        public string name { get; set; }
        public long createdTime { get; set; }
        public int avatar { get; set; }
        public string description { get; set; }
        public int reqLevel { get; set; }
        public int joinFee { get; set; }
        public int clanPoint { get; set; }
        public int clanGold { get; set; }
        public int memberCount { get; set; }
        public int maxSize { get; set; }
        /// <summary>
        /// flag, avatarVip and avatarBorder mirror the clanFlag, clanAvatarVip and clanAvatarBorder
        /// fields of the request records.
        /// </summary>
        public int flag { get; set; }
        public int avatarVip { get; set; }
        public int avatarBorder { get; set; }
    }
}
