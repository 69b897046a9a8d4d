// Stand-in helper for the game servers: reads and writes the public members of the game's message classes by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GameServer
{
    internal sealed class Members
    {
        const BindingFlags Public = BindingFlags.Instance | BindingFlags.Public;

        internal string Name;
        internal Type Type;
        internal Func<object, object> Read;
        internal Action<object, object> Write;

        internal static IEnumerable<Members> Writable(Type type)
        {
            foreach (PropertyInfo p in type.GetProperties(Public))
            {
                if (p.GetIndexParameters().Length > 0 || !p.CanRead || p.GetGetMethod() == null || p.GetSetMethod() == null) continue;
                PropertyInfo property = p;
                yield return new Members { Name = p.Name, Type = p.PropertyType, Read = o => property.GetValue(o), Write = (o, v) => property.SetValue(o, v) };
            }
            foreach (FieldInfo f in type.GetFields(Public))
            {
                if (f.IsInitOnly || f.IsLiteral) continue;
                FieldInfo field = f;
                yield return new Members { Name = f.Name, Type = f.FieldType, Read = o => field.GetValue(o), Write = (o, v) => field.SetValue(o, v) };
            }
        }

        internal static Type TypeOf(Type type, string name)
        {
            PropertyInfo p = type.GetProperties(Public).FirstOrDefault(x => x.Name == name && x.GetIndexParameters().Length == 0);
            if (p != null) return p.PropertyType;
            FieldInfo f = type.GetField(name, Public);
            return f?.FieldType;
        }

        internal static object Get(object instance, string name)
        {
            PropertyInfo p = instance.GetType().GetProperties(Public).FirstOrDefault(x => x.Name == name && x.GetIndexParameters().Length == 0);
            if (p != null) return p.GetValue(instance);
            FieldInfo f = instance.GetType().GetField(name, Public);
            return f?.GetValue(instance);
        }

        internal static void Set(object instance, string name, object value)
        {
            foreach (Members m in Writable(instance.GetType()))
            {
                if (m.Name == name) m.Write(instance, Convert.ChangeType(value, Nullable.GetUnderlyingType(m.Type) ?? m.Type));
            }
        }

        internal static bool Compatible(Type from, Type to)
        {
            from = Nullable.GetUnderlyingType(from) ?? from;
            to = Nullable.GetUnderlyingType(to) ?? to;
            if (to.IsAssignableFrom(from)) return true;
            if (IsNumber(from) && IsNumber(to)) return true;
            if (IsSequence(from) && IsSequence(to)) return Compatible(ElementOf(from), ElementOf(to));
            return false;
        }

        internal static object Empty(Type type) { return Empty(type, 0); }

        static object Empty(Type type, int depth)
        {
            if (type == typeof(string)) return null;
            if (!typeof(IEnumerable).IsAssignableFrom(type))
            {
                if (!type.IsClass || type.IsAbstract || depth > 2 || type.Assembly == typeof(object).Assembly
                    || typeof(Delegate).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null) return null;
                object record = Activator.CreateInstance(type);
                foreach (Members m in Writable(type))
                {
                    if (m.Read(record) != null) continue;
                    object value = Empty(m.Type, depth + 1);
                    if (value != null) m.Write(record, value);
                }
                return record;
            }
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsInterface && type.IsGenericType)
            {
                Type[] args = type.GetGenericArguments();
                Type concrete = args.Length == 2 ? typeof(Dictionary<,>).MakeGenericType(args) : typeof(List<>).MakeGenericType(args);
                return type.IsAssignableFrom(concrete) ? Activator.CreateInstance(concrete) : null;
            }
            if (type.IsAbstract || type.IsInterface || type.GetConstructor(Type.EmptyTypes) == null) return null;
            return Activator.CreateInstance(type);
        }

        static bool IsNumber(Type t)
        {
            if (t.IsEnum) return true;
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        static bool IsSequence(Type t)
        {
            return t != typeof(string) && ElementOf(t) != null;
        }

        static Type ElementOf(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            Type list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IList<>) ? t : t.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));
            return list?.GetGenericArguments()[0];
        }
    }
}
