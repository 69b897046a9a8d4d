// Stand-in for Unity's UnityEngine.WWWForm: keeps the form fields added to it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<string> fieldNames = new List<string>();
        internal readonly List<byte[]> formData = new List<byte[]>();
        internal readonly List<string> fileNames = new List<string>();
        internal readonly List<string> types = new List<string>();

        public WWWForm() { }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            fieldNames.Add(fieldName);
            formData.Add(contents);
            fileNames.Add(fileName ?? fieldName + ".dat");
            types.Add(mimeType ?? "application/octet-stream");
        }
    }
}
