/*
 * Defines the message types for validating store purchases and for user-press reports, with one
 * pair each for Google and Apple. Every request carries the player's userId, name, level and vip.
 * The Google validation adds package name, product id and purchase token, the Apple validation
 * sends a receipt instead, and all four responses add nothing to the base response.
 */
using BraroTo.Message;

public class ValidateIAPGoogleRequest : BraroTo.Message.BaseRequest
{
    public ValidateIAPGoogleRequest() : base(BraroTo.Message.AbiRequestType
        .VALIDATE_IN_APP_PURCHASE_GOOGLE)
    {
    }

    public string userId { get; set; }
    public string name { get; set; }
    public int level { get; set; }
    public int vip { get; set; }
    public string packageName { get; set; }
    public string productId { get; set; }
    public string purchaseToken { get; set; }
}

public class ValidateIAPGoogleResponse : BraroTo.Message.BaseResponse
{
    public ValidateIAPGoogleResponse()
    {
    }
}

public class ValidateIAPAppleRequest : BraroTo.Message.BaseRequest
{
    public ValidateIAPAppleRequest() : base(BraroTo.Message.AbiRequestType.VALIDATE_IN_APP_PURCHASE_APPLE)
    {
    }

    public string userId { get; set; }
    public string name { get; set; }
    public int level { get; set; }
    public int vip { get; set; }
    public string receipt { get; set; }
}


public class ValidateIAPAppleResponse : BraroTo.Message.BaseResponse
{
    public ValidateIAPAppleResponse()
    {
    }
}

/// <summary>
/// Same fields as the Google validation request, without the purchase token.
/// </summary>
public class UserPressIAPGoogleRequest : BraroTo.Message.BaseRequest
{
    public UserPressIAPGoogleRequest() : base(BraroTo.Message.AbiRequestType
        .USER_PRESS_IAP_GOOGLE)
    {
    }

    public string userId { get; set; }
    public string name { get; set; }
    public int level { get; set; }
    public int vip { get; set; }
    public string packageName { get; set; }
    public string productId { get; set; }
}


public class UserPressIAPGoogleResponse : BraroTo.Message.BaseResponse
{
    public UserPressIAPGoogleResponse()
    {
    }
}

/// <summary>
/// Same fields as the Apple validation request, with productId in place of receipt.
/// </summary>
public class UserPressIAPAppleRequest : BraroTo.Message.BaseRequest
{
    public UserPressIAPAppleRequest() : base(BraroTo.Message.AbiRequestType.USER_PRESS_IAP_APPLE)
    {
    }

    public string userId { get; set; }
    public string name { get; set; }
    public int level { get; set; }
    public int vip { get; set; }
    public string productId { get; set; }
}

public class UserPressIAPAppleResponse : BraroTo.Message.BaseResponse
{
    public UserPressIAPAppleResponse()
    {
    }
}
