// Stand-in for Unity's UnityEngine.Resources, TextAsset and ScriptableObject: text assets are real files from the game's
// Assets/Resources folder; art, prefabs and sounds come back as blank placeholders of the asked type, a prefab with the
// content the layout table gives its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            Serialization.InitEmpty(so);
            return so;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ResetCache() { cache.Clear(); }

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Assets", "Resources"); } }

        static string FindFile(string path)
        {
            string full = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(full);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".cs") && !f.EndsWith(".meta"));
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            if (cache.TryGetValue(key, out Object found) && found != null) return found;
            string file = FindFile(path);
            Object asset;
            // Only a text file can be loaded, either asked for as TextAsset or as Object when the
            // file exists. A non-text file asked for as Object, such as a prefab, comes back as a
            // TextAsset of its raw bytes, where Unity returns the asset itself. Any other type,
            // and Object with no file, gets a placeholder even when nothing lies at the path,
            // where Unity returns null.
            if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object) && file != null)
            {
                if (file == null) return null;
                asset = new TextAsset(File.ReadAllBytes(file));
            }
            else asset = Placeholder(systemTypeInstance, path);
            if (asset == null) return null;
            asset.name = Path.GetFileName(path);
            cache[key] = asset;
            return asset;
        }

        static Object Placeholder(Type type, string path)
        {
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                var prefab = new GameObject("", true) { autoComponents = true };
                if (SceneManagement.SceneTable.prefabs.TryGetValue(path, out Type[] scripts))
                    foreach (Type script in scripts) EngineLoop.FillPlaceholder(prefab.AddComponent(script, false));
                foreach (var row in SceneManagement.SceneTable.contents)
                    if (row.Key.IsMatch(path)) row.Value(prefab);
                return prefab;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject("", true) { autoComponents = true };
                return go.GetComponent(type) ?? go.AddComponent(type, false);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
            if (type.IsAbstract) return null;
            return (Object)Activator.CreateInstance(type, true);
        }
    }
}
