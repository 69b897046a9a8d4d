// Stand-in for Unity's UnityEngine.SystemInfo and UnityEngine.Device.SystemInfo: a stable device id derived from the machine's name.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string id;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return id;
            }
        }
    }
}

namespace UnityEngine.Device
{
    public static class SystemInfo
    {
    }
}
