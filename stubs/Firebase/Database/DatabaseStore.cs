// Stand-in for the Firebase Realtime Database server: one in-memory JSON tree shared by the whole process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    internal static class DatabaseStore
    {
        internal static readonly object Sync = new object();
        private static Dictionary<string, object> root = new Dictionary<string, object>();

        internal static string[] SplitPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return new string[0];
            }
            return path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        internal static object Read(string[] path)
        {
            lock (Sync)
            {
                object node = root.Count == 0 ? null : root;
                foreach (string key in path)
                {
                    Dictionary<string, object> map = node as Dictionary<string, object>;
                    if (map == null || !map.TryGetValue(key, out node))
                    {
                        return null;
                    }
                }
                return node;
            }
        }

        internal static void Write(string[] path, object normalized)
        {
            lock (Sync)
            {
                if (path.Length == 0)
                {
                    // A scalar or null written at the root leaves an empty tree here, while the
                    // Firebase server would keep a scalar at the root itself.
                    root = normalized as Dictionary<string, object> ?? new Dictionary<string, object>();
                    return;
                }
                var parents = new List<Dictionary<string, object>>();
                Dictionary<string, object> current = root;
                for (int i = 0; i < path.Length - 1; i++)
                {
                    parents.Add(current);
                    object next;
                    Dictionary<string, object> child = current.TryGetValue(path[i], out next) ? next as Dictionary<string, object> : null;
                    if (child == null)
                    {
                        if (normalized == null)
                        {
                            return;
                        }
                        child = new Dictionary<string, object>();
                        current[path[i]] = child;
                    }
                    current = child;
                }
                if (normalized == null)
                {
                    current.Remove(path[path.Length - 1]);
                    for (int i = parents.Count - 1; i >= 0 && current.Count == 0; i--)
                    {
                        parents[i].Remove(path[i]);
                        current = parents[i];
                    }
                }
                else
                {
                    current[path[path.Length - 1]] = normalized;
                }
            }
        }

        internal static object Normalize(object value)
        {
            if (value == null)
            {
                return null;
            }
            if (value is string || value is bool)
            {
                return value;
            }
            if (value is JToken token)
            {
                return Normalize(FromJson(token));
            }
            if (value is Enum)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            if (value is float || value is double || value is decimal)
            {
                double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (Math.Floor(d) == d && d >= long.MinValue && d <= long.MaxValue)
                {
                    return (long)d;
                }
                return d;
            }
            if (value is IDictionary dictionary)
            {
                var map = new Dictionary<string, object>();
                foreach (DictionaryEntry entry in dictionary)
                {
                    object child = Normalize(entry.Value);
                    if (child != null)
                    {
                        map[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = child;
                    }
                }
                return map.Count == 0 ? null : map;
            }
            if (value is IEnumerable list)
            {
                var map = new Dictionary<string, object>();
                int index = 0;
                foreach (object item in list)
                {
                    object child = Normalize(item);
                    if (child != null)
                    {
                        map[index.ToString(CultureInfo.InvariantCulture)] = child;
                    }
                    index++;
                }
                return map.Count == 0 ? null : map;
            }
            throw new DatabaseException("Unable to store a value of type " + value.GetType().FullName + " in the database.");
        }

        internal static object ParseJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }
            return Normalize(FromJson(JToken.Parse(json)));
        }

        private static object FromJson(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var map = new Dictionary<string, object>();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        map[property.Name] = FromJson(property.Value);
                    }
                    return map;
                case JTokenType.Array:
                    return token.Select(FromJson).ToList();
                case JTokenType.Integer:
                    return token.Value<long>();
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Boolean:
                    return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return token.ToString();
            }
        }

        internal static object ToValue(object node)
        {
            Dictionary<string, object> map = node as Dictionary<string, object>;
            if (map == null)
            {
                return node;
            }
            List<string> keys = map.Keys.ToList();
            keys.Sort(CompareKeys);
            long maxIndex = -1;
            bool allIndices = true;
            foreach (string key in keys)
            {
                long index;
                if (!TryIndex(key, out index))
                {
                    allIndices = false;
                    break;
                }
                maxIndex = Math.Max(maxIndex, index);
            }
            if (allIndices && keys.Count > 0 && maxIndex < 2L * keys.Count)
            {
                var list = new List<object>();
                for (int i = 0; i <= maxIndex; i++)
                {
                    object child;
                    list.Add(map.TryGetValue(i.ToString(CultureInfo.InvariantCulture), out child) ? ToValue(child) : null);
                }
                return list;
            }
            var copy = new Dictionary<string, object>();
            foreach (string key in keys)
            {
                copy[key] = ToValue(map[key]);
            }
            return copy;
        }

        internal static long CountChildren(object node)
        {
            Dictionary<string, object> map = node as Dictionary<string, object>;
            return map == null ? 0 : map.Count;
        }

        private static bool TryIndex(string key, out long index)
        {
            index = -1;
            if (key.Length == 0 || key.Length > 10 || (key.Length > 1 && key[0] == '0'))
            {
                return false;
            }
            foreach (char c in key)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            index = long.Parse(key, CultureInfo.InvariantCulture);
            return index <= int.MaxValue;
        }

        private static int CompareKeys(string a, string b)
        {
            long ia, ib;
            bool na = TryIndex(a, out ia);
            bool nb = TryIndex(b, out ib);
            if (na && nb)
            {
                return ia.CompareTo(ib);
            }
            if (na != nb)
            {
                return na ? -1 : 1;
            }
            return string.CompareOrdinal(a, b);
        }
    }
}
