/*
 * Request tagged GET_TUTORIAL; it carries no fields of its own.
 */
namespace BraroTo.Message.Impl.Ext
{
    public class GetTutorialRequest : BaseRequest
    {
        public GetTutorialRequest() : base(AbiRequestType.GET_TUTORIAL) { }
    }
}
