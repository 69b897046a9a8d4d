// Stand-in for JsonFx's reader/writer settings: public fields and properties, enums by name, untyped values as Dictionary<string, object> / object[].
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
    internal static class JsonFxSettings
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Converters = { new StringEnumConverter(), new UntypedConverter() }
        };

        private sealed class UntypedConverter : JsonConverter
        {
            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(object);
            }

            public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return ToPlain(JToken.Load(reader));
            }

            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            private static object ToPlain(JToken token)
            {
                switch (token.Type)
                {
                    case JTokenType.Object:
                        var dict = new Dictionary<string, object>();
                        foreach (var property in (JObject)token)
                        {
                            dict[property.Key] = ToPlain(property.Value);
                        }
                        return dict;
                    case JTokenType.Array:
                        var array = (JArray)token;
                        var items = new object[array.Count];
                        for (int i = 0; i < items.Length; i++)
                        {
                            items[i] = ToPlain(array[i]);
                        }
                        return items;
                    case JTokenType.Integer:
                        var number = ((JValue)token).Value;
                        if (number is long l && l >= int.MinValue && l <= int.MaxValue)
                        {
                            return (int)l;
                        }
                        return number;
                    case JTokenType.Null:
                    case JTokenType.Undefined:
                        return null;
                    default:
                        return ((JValue)token).Value;
                }
            }
        }
    }
}
