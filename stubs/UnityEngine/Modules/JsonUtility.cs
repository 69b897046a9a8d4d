// Stand-in for Unity's UnityEngine.JsonUtility, handing on to Newtonsoft.Json with Unity's rules: only public fields and
// [SerializeField] private fields (no properties, no [NonSerialized]); nested classes only when [Serializable]; no dictionaries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        sealed class UnityFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    int at = 0;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null || f.Name.Contains("<")) continue;
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        if (!Serializable(f.FieldType)) continue;
                        members.Insert(at++, f);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }

            static bool Serializable(Type type)
            {
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)) return true;
                // Nested collections such as int[][] or List<List<int>> pass this check, though
                // Unity's serializer does not support them.
                if (type.IsArray) return type.GetArrayRank() == 1 && Serializable(type.GetElementType());
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(type.GetGenericArguments()[0]);
                if (typeof(IDictionary).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract) return false;
                if (type.Namespace == "UnityEngine" && type.IsValueType) return true;
                if (type.IsGenericType) return false;
                return type.GetCustomAttribute<SerializableAttribute>() != null;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldsResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            // Newtonsoft here also accepts a top-level JSON array for T, whereas Unity's
            // JsonUtility throws unless the JSON is an object.
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}
