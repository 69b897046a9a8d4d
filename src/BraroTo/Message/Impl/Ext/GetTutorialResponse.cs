/*
 * Response whose one field holds a json string.
 */
namespace BraroTo.Message.Impl.Ext
{
    public class GetTutorialResponse : BaseResponse
    {
        public GetTutorialResponse() { }

        public string json { get; set; }
    }
}
