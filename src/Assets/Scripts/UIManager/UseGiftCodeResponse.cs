/*
 * Response message that carries the award returned for a gift-code request.
 */
using BraroTo.Message;

public class UseGiftCodeResponse : BaseResponse
{
    public UseGiftCodeResponse()
    {
    }

    public Award award { get; set; }
}
