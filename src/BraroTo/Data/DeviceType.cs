/*
 * Client platforms that a load request can name, numbered 0 to 3.
 */
namespace BraroTo.Data
{
    public enum DeviceType
    {
        FACEBOOK,
        ANDROID,
        IOS,
        WINDOW
    }
}
