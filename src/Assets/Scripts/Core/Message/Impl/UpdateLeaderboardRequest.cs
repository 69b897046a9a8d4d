/*
 * Leaderboard and PvP leaderboard update messages: each request holds one score, and each response
 * holds nothing beyond the base.
 */
using BraroTo.Data;

namespace BraroTo.Message.Impl
{
    public class UpdateLeaderboardRequest : BaseRequest
    {
        public UpdateLeaderboardRequest() : base(AbiRequestType.UPDATE_LEADERBOARD) { }

        /// <summary>
        /// score must not be null here, because the log line reads score.idCountry right after
        /// storing it. The parameterless constructor leaves score to be set later.
        /// </summary>
        public UpdateLeaderboardRequest(UserScore score) : base(AbiRequestType.UPDATE_LEADERBOARD)
        {
            this.score = score;
            BPDebug.LogMessage("score+======================" + score.idCountry, false);
        }

        public UserScore score { get; set; }
    }

    public class UpdateLeaderboardResponse : BaseResponse
    {
        public UpdateLeaderboardResponse() { }
    }

    public class UpdatePvPLeaderboardRequest : BaseRequest
    {
        public UpdatePvPLeaderboardRequest() : base(AbiRequestType.UPDATE_PVP_LEADERBOARD) { }

        public PvPUserScore score { get; set; }
    }

    public class UpdatePvPLeaderboardResponse : BaseResponse
    {
        public UpdatePvPLeaderboardResponse() { }
    }
}
