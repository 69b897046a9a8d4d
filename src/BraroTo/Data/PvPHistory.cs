/*
 * Data for one PvP match result: opponent id, bet type and amount, and whether the match was won.
 * Parse fills id from GAMESTATE.user_id, so it always records the current user.
 */
namespace BraroTo.Data
{
    public class PvPHistory
    {
        public PvPHistory() { }

        public string id { get; set; }
        public string opId { get; set; }
        public BetType betType { get; set; }
        public int bet { get; set; }
        public bool win { get; set; }

        public static PvPHistory Parse(string opId, BetType betType, int bet, bool win)
        {
            return new PvPHistory
            {
                id = GAMESTATE.user_id,
                opId = opId,
                betType = betType,
                bet = bet,
                win = win
            };
        }
    }
}
