/*
 * Request tagged GET_USER_SCORE that names the user by an id string.
 */
namespace BraroTo.Message.Impl
{
    public class GetUserScoreRequest : BaseRequest
    {
        public GetUserScoreRequest() : base(AbiRequestType.GET_USER_SCORE) { }

        public string id { get; set; }
    }
}
