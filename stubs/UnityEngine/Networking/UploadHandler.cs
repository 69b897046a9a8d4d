// Stand-in for Unity's UnityEngine.Networking.UploadHandler and UploadHandlerRaw: the bytes sent as the request body.
namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;

        internal UploadHandler() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }
}
