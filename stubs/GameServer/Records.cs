// Stand-in for what the game's servers hold: the records of Records.json beside this file, one entry a response class
// (by its class name), merged over the blank answer the stand-in builds for that class, and the lines other players
// wrote in chat (an entry named by its Firebase Database path, written there when the stand-in starts). Records, not rules,
// except that a record's "{today}" is the day of the request (UTC), for a dated record that must be current (the daily tournament).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    internal static class Records
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
        static readonly Lazy<Dictionary<string, string>> ByResponse = new Lazy<Dictionary<string, string>>(Load);

        internal static string File
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Records.json"); }
        }

        static Dictionary<string, string> Load()
        {
            var records = new Dictionary<string, string>();
            foreach (KeyValuePair<string, JToken> entry in JObject.Parse(System.IO.File.ReadAllText(File)))
                records[entry.Key] = entry.Value.ToString();
            return records;
        }

        internal static void WriteChat()
        {
            foreach (KeyValuePair<string, string> entry in ByResponse.Value)
            {
                if (!entry.Key.StartsWith("chat/")) continue;
                foreach (KeyValuePair<string, JToken> line in JObject.Parse(entry.Value))
                    Firebase.Database.FirebaseDatabase.DefaultInstance.GetReference(entry.Key + "/" + line.Key).SetRawJsonValueAsync(line.Value.ToString());
            }
        }

        internal static void MergeInto(object response)
        {
            string json;
            if (ByResponse.Value.TryGetValue(response.GetType().Name, out json))
                JsonConvert.PopulateObject(json.Replace("{today}", DateTime.UtcNow.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture)), response, Settings);
        }
    }
}
