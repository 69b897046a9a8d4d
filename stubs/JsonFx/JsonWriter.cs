// Stand-in for JsonFx's JsonFx.Json.JsonWriter (objects to JSON text), handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public static class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, JsonFxSettings.Settings);
        }
    }
}
