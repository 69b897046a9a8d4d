// Stand-in for LitJson's LitJson.JsonWriter: a JSON writer over a StringBuilder, handing on to Newtonsoft.Json.
using System.Globalization;
using System.IO;
using System.Text;

namespace LitJson
{
    public class JsonWriter
    {
        private readonly Newtonsoft.Json.JsonTextWriter writer;

        public JsonWriter(StringBuilder sb)
        {
            writer = new Newtonsoft.Json.JsonTextWriter(new StringWriter(sb, CultureInfo.InvariantCulture));
        }
    }
}
