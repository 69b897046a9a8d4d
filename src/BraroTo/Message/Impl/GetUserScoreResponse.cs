/*
 * Response to a user score request: the UserScore record plus the global and country ranks, both
 * as strings.
 */
using BraroTo.Data;

namespace BraroTo.Message.Impl
{
    public class GetUserScoreResponse : BaseResponse
    {
        public GetUserScoreResponse() { }

        public UserScore user { get; set; }
        public string rankGlobal { get; set; }
        public string rankCountry { get; set; }
    }
}
