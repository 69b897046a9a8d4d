// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: a Java world with nothing in it; calls that return objects hand back
// empty objects, strings come back empty and numbers zero (so "installed packages" is an empty list).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        internal readonly string className;

        static T Empty<T>(string name)
        {
            if (typeof(T) == typeof(string)) return (T)(object)"";
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(name);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return Empty<T>(className + "." + methodName); }
        public T Get<T>(string fieldName) { return Empty<T>(className + "." + fieldName); }
        public T GetStatic<T>(string fieldName) { return Empty<T>(className + "." + fieldName); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
