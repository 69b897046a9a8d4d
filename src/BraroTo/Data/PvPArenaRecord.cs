/*
 * Plain data record of one user's PvP arena standing: identity and country fields plus integer win
 * and loss counts.
 */
namespace BraroTo.Data
{
    public class PvPArenaRecord
    {
        public PvPArenaRecord() { }

        public string id { get; set; }
        public string userId { get; set; }
        public string nickname { get; set; }
        public string countryCode { get; set; }
        public int win { get; set; }
        public int lose { get; set; }
    }
}
