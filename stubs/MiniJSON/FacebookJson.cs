// Stand-in for the Facebook SDK's Facebook.MiniJSON.Json: JSON text to Dictionary<string, object> / List<object> / long / double / string / bool, via Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                using (var reader = new JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Double;
                    return reader.Read() ? ReadValue(reader) : null;
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object ReadValue(JsonTextReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.StartObject:
                    var dict = new Dictionary<string, object>();
                    while (reader.Read() && reader.TokenType != JsonToken.EndObject)
                    {
                        var key = (string)reader.Value;
                        reader.Read();
                        dict[key] = ReadValue(reader);
                    }
                    return dict;
                case JsonToken.StartArray:
                    var list = new List<object>();
                    while (reader.Read() && reader.TokenType != JsonToken.EndArray)
                    {
                        list.Add(ReadValue(reader));
                    }
                    return list;
                case JsonToken.Integer:
                    return reader.Value is long ? reader.Value : System.Convert.ToDouble(reader.Value);
                case JsonToken.Float:
                    return System.Convert.ToDouble(reader.Value);
                case JsonToken.String:
                case JsonToken.Boolean:
                    return reader.Value;
                default:
                    return null;
            }
        }
    }
}
