/*
 * Data record of one user's score profile, as GetUserScoreResponse carries it. The one-letter
 * fields stand as they are; next to them sit win rate, country, PvP points, VIP level and clan
 * details. listSpaceShip and listCard are 64-bit, while listMiniShip is 32-bit.
 */
namespace BraroTo.Data
{
    public class UserScore
    {
        public UserScore() { }

        public string id { get; set; }
        public string n { get; set; }
        public int a { get; set; }
        public int b { get; set; }
        public int c { get; set; }
        public int d { get; set; }
        public int e { get; set; }
        public int f { get; set; }
        public int g { get; set; }
        public int h { get; set; }
        public float winRate { get; set; }
        public string k { get; set; }
        public string idCountry { get; set; }
        public int timeSpan { get; set; }
        public int pvpPoint { get; set; }
        public long listSpaceShip { get; set; }
        public long listCard { get; set; }
        public int listMiniShip { get; set; }
        public int vip { get; set; }
        public string clanName { get; set; }
        public int clanAvatar { get; set; }
        public int clanAvatarVip { get; set; }
    }
}
