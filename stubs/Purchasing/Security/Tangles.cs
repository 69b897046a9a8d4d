// Stand-in for Unity IAP's generated UnityEngine.Purchasing.Security.GooglePlayTangle and AppleTangle (the store keys
// baked into the game): there are no keys.
namespace UnityEngine.Purchasing.Security
{
    public class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
