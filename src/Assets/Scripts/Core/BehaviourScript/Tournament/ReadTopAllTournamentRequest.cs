/*
 * Defines the tournament request types and the play response, and each request fixes its request
 * type in its constructor. Most of these requests identify a tournament by date and start strings
 * plus a league number. Config reads use date, league and version, and the overall-score requests
 * use a user id or a whole score.
 */
using System.Collections.Generic;
using BraroTo.Message;
using BraroTo.Data;

namespace BraroTo.Message.Impl.Tournament
{
    /// <summary>
    /// Sends date, start, gold and league, and the response returns players and rewards as
    /// integers.
    /// </summary>
    public class PlayTournamentRequest : BaseRequest
    {
        public PlayTournamentRequest() : base(AbiRequestType.PLAY_TOURNAMENT) {}
        public string date { get; set; }
        public string start { get; set; }
        public int gold { get; set; }
        public int league { get; set; }
    }
    
    public class PlayTournamentResponse : BaseResponse
    {
        public PlayTournamentResponse()
        {
        }
        public int players { get; set; }
        public int rewards { get; set; }
    }
    
    /// <summary>
    /// Carries only userId and size, unlike the date-based requests.
    /// </summary>
    public class ReadTopAllTournamentRequest : BaseRequest
    {
        public ReadTopAllTournamentRequest() : base(AbiRequestType.READ_TOP_ALL_TOURNAMENT) { }
        public string userId { get; set; }
        public int size { get; set; }
    }

    public class ReadTournamentConfigRequest: BaseRequest
    {
        public ReadTournamentConfigRequest() : base(AbiRequestType.READ_TOURNAMENT_CONFIG) { }
        public string date { get; set; }
        public int league { get; set; }
        public int version { get; set; }
    }

    /// <summary>
    /// Returns a config, a league number and the list of rank rewards.
    /// </summary>
    public class ReadTournamentConfigResponse: BaseResponse
    {
        public ReadTournamentConfigResponse()
        {
        }
        
        public TournamentConfig config { get; set; }
        public int league { get; set; }
        public List<TournamentReward> rankRewards { get; set; }
    }

    /// <summary>
    /// Sends a user score together with the same date, start, size and league fields that
    /// ReadTournamentDetailRequest uses.
    /// </summary>
    public class UpdateTopTournamentRequest : BaseRequest
    {
        public UpdateTopTournamentRequest() : base(AbiRequestType.UPDATE_TOP_TOURNAMENT) { }
        public TournamentUserScore score { get; set; }
        public string date { get; set; }
        public string start { get; set; }
        public int size { get; set; }
        public int league { get; set; }
    }
    
    public class ReadTournamentDetailRequest : BaseRequest
    {
        public ReadTournamentDetailRequest() : base(AbiRequestType.READ_TOURNAMENT_DETAIL) { }
        public string date { get; set; }
        public string start { get; set; }
        public int size { get; set; }
        public int league { get; set; }
    }

    /// <summary>
    /// Sends an overall score, and its response carries no fields beyond the base response.
    /// </summary>
    public class UpdateTopAllTournamentRequest : BaseRequest
    {
        public UpdateTopAllTournamentRequest() : base(AbiRequestType.UPDATE_TOP_ALL_TOURNAMENT) { }
        public TournamentAllScore score { get; set; }
    }
    
    public class UpdateTopAllTournamentResponse : BaseResponse
    {
        public UpdateTopAllTournamentResponse()
        {
        }
    }
}
