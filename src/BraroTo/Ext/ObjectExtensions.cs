/*
 * Converts between objects and string-keyed dictionaries by reflection. ToObject creates a new
 * instance and copies each entry into the public property with the same name. ToDictionary reads
 * the selected properties back into a dictionary keyed by property name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BraroTo
{
    public static class ObjectExtensions
    {
        public static T ToObject<T>(this IDictionary<string, object> source)
            where T : class, new()
        {
            T someObject = new T();
            Type someObjectType = someObject.GetType();

            foreach (KeyValuePair<string, object> item in source)
            {
                // GetProperty matches public properties by exact, case-sensitive name, and keys
                // without a match are skipped. A value whose type does not fit the property makes
                // SetValue throw.
                PropertyInfo property = someObjectType.GetProperty(item.Key);
                if (property != null)
                {
                    property.SetValue(someObject, item.Value, null);
                }
            }

            return someObject;
        }

        public static IDictionary<string, object> ToDictionary(this object source, BindingFlags bindingAttr = BindingFlags.Public | BindingFlags.Instance)
        {
            // Each selected property's getter runs once, and the property's name becomes the key.
            return source.GetType().GetProperties(bindingAttr).ToDictionary
            (
                propInfo => propInfo.Name,
                propInfo => propInfo.GetValue(source, null)
            );
        }
    }
}
