// Stand-in for LitJson's LitJson.JsonMapper (JSON text to JsonData), reading through Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        /// <summary>
        /// Malformed input makes this stub throw Newtonsoft.Json's exceptions
        /// (JsonReaderException), where LitJson throws its own LitJson.JsonException.
        /// </summary>
        public static JsonData ToObject(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                if (!reader.Read())
                {
                    return null;
                }
                return ReadValue(reader);
            }
        }

        private static JsonData ReadValue(JsonTextReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.StartObject:
                    var obj = new JsonData();
                    obj.kind = JsonData.Kind.Object;
                    obj.map = new Dictionary<string, JsonData>();
                    obj.keyOrder = new List<string>();
                    while (reader.Read() && reader.TokenType != JsonToken.EndObject)
                    {
                        var key = (string)reader.Value;
                        reader.Read();
                        obj[key] = ReadValue(reader);
                    }
                    return obj;
                case JsonToken.StartArray:
                    var array = new JsonData();
                    array.kind = JsonData.Kind.Array;
                    array.list = new List<JsonData>();
                    while (reader.Read() && reader.TokenType != JsonToken.EndArray)
                    {
                        array.list.Add(ReadValue(reader));
                    }
                    return array;
                case JsonToken.Integer:
                    if (reader.Value is long l)
                    {
                        if (l >= int.MinValue && l <= int.MaxValue) return (int)l;
                        return l;
                    }
                    return System.Convert.ToDouble(reader.Value);
                case JsonToken.Float:
                    return System.Convert.ToDouble(reader.Value);
                case JsonToken.String:
                    return (string)reader.Value;
                case JsonToken.Boolean:
                    return (bool)reader.Value;
                case JsonToken.Null:
                    return null;
                default:
                    throw new JsonReaderException("Unexpected token " + reader.TokenType + " in LitJson input");
            }
        }
    }
}
