// Stand-in for the account that the sign-in services (Facebook, Google Play Games) know on this device: the device's
// local player, with an id made from the device id and the name the player chose in the game.
namespace Facebook.Unity
{
    internal static class DevicePlayer
    {
        internal static string Id
        {
            get { return "fb" + UnityEngine.SystemInfo.deviceUniqueIdentifier.Substring(0, 12); }
        }

        internal static string Name
        {
            get { return UnityEngine.PlayerPrefs.GetString("NameUser", "Player"); }
        }
    }
}
