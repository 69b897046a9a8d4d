// Stand-in for LitJson's LitJson.JsonData: a JSON value (object, array or scalar) with indexers, keys and conversions.
using System;
using System.Collections.Generic;
using System.IO;

namespace LitJson
{
    public class JsonData
    {
        internal enum Kind { None, Object, Array, String, Int, Long, Double, Boolean }

        internal Kind kind;
        internal object scalar;
        internal List<JsonData> list;
        internal Dictionary<string, JsonData> map;
        internal List<string> keyOrder;

        public JsonData()
        {
        }

        internal JsonData(Kind kind, object scalar)
        {
            this.kind = kind;
            this.scalar = scalar;
        }

        public int Count
        {
            get
            {
                if (kind == Kind.Array) return list.Count;
                if (kind == Kind.Object) return map.Count;
                throw new InvalidOperationException("Instance of JsonData is not a collection");
            }
        }

        public ICollection<string> Keys
        {
            get
            {
                MakeObject();
                return keyOrder.AsReadOnly();
            }
        }

        public JsonData this[string propName]
        {
            get
            {
                MakeObject();
                return map[propName];
            }
            set
            {
                MakeObject();
                if (!map.ContainsKey(propName))
                {
                    keyOrder.Add(propName);
                }
                map[propName] = value;
            }
        }

        /// <summary>
        /// On an uninitialised value, either accessor first turns it into an empty array and then
        /// fails on the empty list with ArgumentOutOfRangeException, and the value stays an array,
        /// so a later string index throws "not a dictionary"; LitJson instead throws
        /// InvalidOperationException and leaves the value untyped.
        /// </summary>
        public JsonData this[int index]
        {
            get
            {
                if (kind == Kind.Object)
                {
                    return map[keyOrder[index]];
                }
                MakeArray();
                return list[index];
            }
            set
            {
                if (kind == Kind.Object)
                {
                    map[keyOrder[index]] = value;
                    return;
                }
                MakeArray();
                list[index] = value;
            }
        }

        public bool ContainsKey(string key)
        {
            MakeObject();
            return map.ContainsKey(key);
        }

        public int Add(object value)
        {
            MakeArray();
            list.Add(value as JsonData ?? FromObject(value));
            return list.Count - 1;
        }

        public string ToJson()
        {
            var text = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
            using (var writer = new Newtonsoft.Json.JsonTextWriter(text))
            {
                Write(writer);
            }
            return text.ToString();
        }

        public override string ToString()
        {
            switch (kind)
            {
                case Kind.Object: return "JsonData object";
                case Kind.Array: return "JsonData array";
                case Kind.None: return "Uninitialized JsonData";
                default: return scalar.ToString();
            }
        }

        public static implicit operator JsonData(bool data)
        {
            return new JsonData(Kind.Boolean, data);
        }

        public static implicit operator JsonData(double data)
        {
            return new JsonData(Kind.Double, data);
        }

        public static implicit operator JsonData(int data)
        {
            return new JsonData(Kind.Int, data);
        }

        public static implicit operator JsonData(long data)
        {
            return new JsonData(Kind.Long, data);
        }

        public static implicit operator JsonData(string data)
        {
            return new JsonData(Kind.String, data);
        }

        internal static JsonData FromObject(object value)
        {
            switch (value)
            {
                case null: return null;
                case JsonData data: return data;
                case bool b: return b;
                case int i: return i;
                case long l: return l;
                case double d: return d;
                case float f: return (double)f;
                case string s: return s;
                default: throw new ArgumentException("Unable to wrap " + value.GetType() + " with JsonData");
            }
        }

        private void MakeObject()
        {
            if (kind == Kind.Object) return;
            if (kind != Kind.None) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            kind = Kind.Object;
            map = new Dictionary<string, JsonData>();
            keyOrder = new List<string>();
        }

        private void MakeArray()
        {
            if (kind == Kind.Array) return;
            if (kind != Kind.None) throw new InvalidOperationException("Instance of JsonData is not a list");
            kind = Kind.Array;
            list = new List<JsonData>();
        }

        internal void Write(Newtonsoft.Json.JsonWriter writer)
        {
            switch (kind)
            {
                case Kind.Object:
                    writer.WriteStartObject();
                    foreach (var key in keyOrder)
                    {
                        writer.WritePropertyName(key);
                        WriteValue(writer, map[key]);
                    }
                    writer.WriteEndObject();
                    break;
                case Kind.Array:
                    writer.WriteStartArray();
                    foreach (var item in list)
                    {
                        WriteValue(writer, item);
                    }
                    writer.WriteEndArray();
                    break;
                case Kind.None:
                    writer.WriteNull();
                    break;
                default:
                    writer.WriteValue(scalar);
                    break;
            }
        }

        private static void WriteValue(Newtonsoft.Json.JsonWriter writer, JsonData value)
        {
            if (value == null)
            {
                writer.WriteNull();
            }
            else
            {
                value.Write(writer);
            }
        }
    }
}
