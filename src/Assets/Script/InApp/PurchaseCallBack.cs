/// <summary>
/// Purchase outcome record: success and cancel flags plus the VIP points granted.
/// </summary>
public class PurchaseCallBack
{
    public bool success;
    public bool cancel;
    public int vipPoint;
}
