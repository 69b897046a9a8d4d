// Stand-in for the Facebook SDK's Facebook.Unity.HttpMethod and AppEventName.
namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public static class AppEventName
    {
        public const string ActivatedApp = "fb_mobile_activate_app";
    }
}
