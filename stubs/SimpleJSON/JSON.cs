// Stand-in for SimpleJSON's SimpleJSON.JSON (JSON.Parse), reading through Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (var reader = new JsonTextReader(new StringReader(aJSON)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                return JSONNode.Wrap(JToken.ReadFrom(reader));
            }
        }
    }
}
