/*
 * Request message of type USE_GIFT_CODE that carries a user id and a gift code.
 */
using BraroTo.Message;

public class UseGiftCodeRequest : BaseRequest
{
    public UseGiftCodeRequest() : base(AbiRequestType.USE_GIFT_CODE)
    {
    }

    public string userId { get; set; }
    public string code { get; set; }
}
