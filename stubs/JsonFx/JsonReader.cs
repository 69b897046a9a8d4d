// Stand-in for JsonFx's JsonFx.Json.JsonReader (JSON text to objects), handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(value, JsonFxSettings.Settings);
        }
    }
}
