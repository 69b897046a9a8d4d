// Stand-in for the game servers' message tables: which request class each `type` value of a server path is, and its response class, found in the game assembly.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GameServer
{
    internal sealed class MessageCatalog
    {
        readonly Dictionary<long, KeyValuePair<Type, Type>> messages = new Dictionary<long, KeyValuePair<Type, Type>>();

        internal MessageCatalog(string path, Type requestBase, Type responseBase, Type behaviour, Type[] gameTypes)
        {
            Path = path;
            RequestBase = requestBase;
            ResponseBase = responseBase;
            if (requestBase == null || responseBase == null) return;

            var paired = new Dictionary<Type, Type>();
            if (behaviour != null)
            {
                foreach (Type t in gameTypes)
                {
                    for (Type b = t.BaseType; b != null; b = b.BaseType)
                    {
                        if (!b.IsGenericType || b.ContainsGenericParameters || b.GetGenericTypeDefinition() != behaviour) continue;
                        Type[] args = b.GetGenericArguments();
                        if (!paired.ContainsKey(args[0])) paired[args[0]] = args[1];
                        break;
                    }
                }
            }

            foreach (Type request in gameTypes.Where(t => t != requestBase && t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && requestBase.IsAssignableFrom(t)).OrderBy(t => t.FullName, StringComparer.Ordinal))
            {
                long? type = TypeOf(request);
                if (type == null) continue;
                Type response = ResponseFor(request, paired);
                KeyValuePair<Type, Type> known;
                if (messages.TryGetValue(type.Value, out known) && known.Value != null) continue;
                messages[type.Value] = new KeyValuePair<Type, Type>(request, response);
            }
        }

        internal string Path { get; }
        internal Type RequestBase { get; }
        internal Type ResponseBase { get; }

        internal bool TryFind(long type, out Type request, out Type response)
        {
            KeyValuePair<Type, Type> found;
            messages.TryGetValue(type, out found);
            request = found.Key;
            response = found.Value;
            return request != null && response != null;
        }

        Type ResponseFor(Type request, Dictionary<Type, Type> paired)
        {
            string name = request.FullName;
            if (name != null && name.EndsWith("Request", StringComparison.Ordinal))
            {
                Type byName = request.Assembly.GetType(name.Substring(0, name.Length - "Request".Length) + "Response");
                if (IsResponse(byName)) return byName;
            }
            Type byBehaviour;
            if (paired.TryGetValue(request, out byBehaviour) && IsResponse(byBehaviour)) return byBehaviour;
            return null;
        }

        bool IsResponse(Type t)
        {
            return t != null && t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && ResponseBase.IsAssignableFrom(t);
        }

        static long? TypeOf(Type request)
        {
            ConstructorInfo ctor = request.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor == null) return null;
            try
            {
                object instance = ctor.Invoke(null);
                object value = Members.Get(instance, "type");
                if (value == null) return null;
                return Convert.ToInt64(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
