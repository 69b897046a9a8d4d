// Stand-in for SimpleJSON's SimpleJSON.JSONNode: a parsed JSON value with a key indexer and Value text, wrapping a Newtonsoft JToken.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JToken token;

        private JSONNode(JToken token)
        {
            this.token = token;
        }

        internal static JSONNode Wrap(JToken token)
        {
            return token == null ? null : new JSONNode(token);
        }

        public JSONNode this[string aKey]
        {
            get
            {
                var obj = token as JObject;
                // A missing key, or a node that is not an object, gives a real null here;
                // SimpleJSON itself returns a lazy-creator node that only compares equal to null.
                return obj == null ? null : Wrap(obj[aKey]);
            }
        }

        public string Value
        {
            get
            {
                switch (token.Type)
                {
                    case JTokenType.Object:
                    case JTokenType.Array:
                    case JTokenType.Null:
                        return string.Empty;
                    case JTokenType.Boolean:
                        return (bool)token ? "true" : "false";
                    case JTokenType.Float:
                        return ((double)token).ToString("R", CultureInfo.InvariantCulture);
                    default:
                        return System.Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture);
                }
            }
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }
    }
}
