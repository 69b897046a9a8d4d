/*
 * Defines tournament response types: the overall top list with records and a rank string, and a
 * response that carries a detail. ReadTournamentDetailResponse adds nothing to
 * UpdateTopTournamentResponse, so both deliver the same detail field.
 */
using System.Collections.Generic;
using BraroTo;
using BraroTo.Data;
using BraroTo.Message.Impl.Tournament;

namespace BraroTo.Message.Impl.Tournament
{
    public class ReadTopAllTournamentResponse : BaseResponse
    {
        public ReadTopAllTournamentResponse() { }
        public List<TournamentAllScore> records{ get; set; }
        public string rank { get; set; }
    }

    public class UpdateTopTournamentResponse : BaseResponse
    {
        public UpdateTopTournamentResponse()
        {
        }
        public TournamentDetail detail { get; set; }
    }

    public class ReadTournamentDetailResponse : UpdateTopTournamentResponse
    {
        public ReadTournamentDetailResponse()
        {
        }
    }
}
