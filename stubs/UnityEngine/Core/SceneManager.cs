// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built from the host's scene table (scene name -> root scripts).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int handle;

        public string name { get; internal set; }
        public int buildIndex { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return EngineLoop.SceneObjects().Where(g => g.transform.parent == null && g.sceneHandle == h && !g.keepOnLoad).ToArray();
        }

        public override bool Equals(object other) { return other is Scene s && s.handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneTable
    {
        internal static readonly List<KeyValuePair<string, Type[]>> scenes = new List<KeyValuePair<string, Type[]>>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void Register(string sceneName, params Type[] rootScripts)
        {
            scenes.RemoveAll(s => s.Key == sceneName);
            scenes.Add(new KeyValuePair<string, Type[]>(sceneName, rootScripts));
        }

        public static void Register(string sceneName, Action build)
        {
            Register(sceneName, new Type[0]);
            builders[sceneName] = build;
        }

        // The layout table: the count of a serialized list (or a transform's children) that a scene or prefab sets on a
        // script, filled with blank objects when the script is created by a scene, as a popup or as a placeholder.
        internal sealed class Row { internal Type script; internal string field; internal int count; internal Type child; internal string scene; }

        internal static readonly List<Row> counts = new List<Row>();

        public static void Count(Type script, string field, int count) { Count(script, field, count, null); }

        // A transform field's children (or a list's GameObjects) each hold the script `child`, as the rows of a list in a scene do.
        public static void Count(Type script, string field, int count, Type child)
        {
            counts.Add(new Row { script = script, field = field, count = count, child = child });
        }

        // The game's scripts that a prefab loaded by its Resources path holds (a blank prefab makes up none of them).
        internal static readonly Dictionary<string, Type[]> prefabs = new Dictionary<string, Type[]>();

        public static void Prefab(string path, params Type[] scripts) { prefabs[path] = scripts; }

        // What a prefab holds (scripts, children, tag, serialized values), for every Resources path the pattern matches
        // whole: `content` builds it on the blank prefab when Resources makes it.
        internal static readonly List<KeyValuePair<System.Text.RegularExpressions.Regex, Action<GameObject>>> contents = new List<KeyValuePair<System.Text.RegularExpressions.Regex, Action<GameObject>>>();

        public static void Prefab(System.Text.RegularExpressions.Regex paths, Action<GameObject> content) { contents.Add(new KeyValuePair<System.Text.RegularExpressions.Regex, Action<GameObject>>(paths, content)); }

        // The same for a prefab that a script's field names.
        internal static readonly List<KeyValuePair<Row, Type[]>> fieldPrefabs = new List<KeyValuePair<Row, Type[]>>();

        public static void Prefab(Type script, string field, params Type[] scripts)
        {
            fieldPrefabs.Add(new KeyValuePair<Row, Type[]>(new Row { script = script, field = field }, scripts));
        }

        // A row for one scene only, where the same script holds a list of another length in another scene.
        public static void Count(string sceneName, Type script, string field, int count)
        {
            counts.Add(new Row { script = script, field = field, count = count, scene = sceneName });
        }

        // The values of a serialized list of data (strings, numbers) that a scene or prefab sets on a script, or the one value
        // of a string field, applied as the counts are.
        internal static readonly List<KeyValuePair<Type, KeyValuePair<string, object[]>>> values = new List<KeyValuePair<Type, KeyValuePair<string, object[]>>>();

        public static void Set(Type script, string field, params object[] items)
        {
            values.Add(new KeyValuePair<Type, KeyValuePair<string, object[]>>(script, new KeyValuePair<string, object[]>(field, items)));
        }

        // One value a list element each: element i of the script's list `field` gets values[i] as its `member` (a field or
        // property of the element, or of the element's script that has it; "Part.member" that of the part of that type on the
        // element's object; "activeSelf" shows or hides the element's object), as a scene sets each row of a list. A field
        // that names one object (a prefab) is a list of one.
        internal sealed class EachRow { internal Type script; internal string field; internal string member; internal object[] values; }

        internal static readonly List<EachRow> each = new List<EachRow>();

        public static void Each(Type script, string field, string member, params object[] values)
        {
            each.Add(new EachRow { script = script, field = field, member = member, values = values });
        }

        // The game's scripts that sit beside a script on its object in a scene or prefab, added when that script is laid out.
        internal static readonly List<KeyValuePair<Type, Type[]>> companions = new List<KeyValuePair<Type, Type[]>>();

        public static void With(Type script, params Type[] scripts) { companions.Add(new KeyValuePair<Type, Type[]>(script, scripts)); }

        // A field of one of the game's scripts that names a part the scene or prefab holds under the script (a popup's list
        // handler): the field gets a live object of its own under the script's, in place of the shared blank asset.
        internal static readonly List<Row> parts = new List<Row>();

        public static void Part(Type script, string field) { parts.Add(new Row { script = script, field = field }); }

        public static void Clear()
        {
            scenes.Clear();
            builders.Clear();
            counts.Clear();
            prefabs.Clear();
            contents.Clear();
            fieldPrefabs.Clear();
            values.Clear();
            each.Clear();
            companions.Clear();
            parts.Clear();
        }

        internal static int IndexOf(string name) { return scenes.FindIndex(s => s.Key == name); }
    }

    public static class SceneManager
    {
        static readonly List<Scene> loaded = new List<Scene>();
        static readonly List<KeyValuePair<Scene, AsyncOperation>> pending = new List<KeyValuePair<Scene, AsyncOperation>>();
        static readonly List<LoadSceneMode> pendingModes = new List<LoadSceneMode>();
        static Scene active;
        static int nextHandle = 1;
        internal static Dictionary<Type, Object> Placeholders = new Dictionary<Type, Object>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static int ActiveHandle
        {
            get
            {
                if (active.handle == 0)
                {
                    active = new Scene { handle = nextHandle++, name = "", buildIndex = -1 };
                    loaded.Add(active);
                }
                return active.handle;
            }
        }

        public static Scene GetActiveScene()
        {
            int h = ActiveHandle;
            return active;
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(sceneName, mode); }

        static AsyncOperation Queue(string sceneName, LoadSceneMode mode)
        {
            int index = SceneTable.IndexOf(sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation { progress = 0.9f };
            var scene = new Scene { handle = nextHandle++, name = sceneName, buildIndex = index };
            pending.Add(new KeyValuePair<Scene, AsyncOperation>(scene, op));
            pendingModes.Add(mode);
            return op;
        }

        internal static void ProcessPending()
        {
            for (int i = 0; i < pending.Count; i++)
            {
                var p = pending[i];
                if (!p.Value.allowSceneActivation) continue;
                LoadSceneMode mode = pendingModes[i];
                pending.RemoveAt(i);
                pendingModes.RemoveAt(i);
                i--;
                Load(p.Key, mode);
                p.Value.Complete();
            }
        }

        static void Unload(Scene scene)
        {
            for (GameObject[] roots; (roots = scene.GetRootGameObjects()).Length > 0;)
                foreach (GameObject go in roots) EngineLoop.DestroyNow(go);
            loaded.RemoveAll(s => s.handle == scene.handle);
            sceneUnloaded?.Invoke(scene);
        }

        static void Load(Scene scene, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (Scene old in loaded.ToArray()) Unload(old);
                Placeholders = new Dictionary<Type, Object>();
            }
            loaded.Add(scene);
            Scene previous = active;
            if (mode == LoadSceneMode.Single || active.handle == 0) active = scene;
            Time.LevelLoaded();
            var created = new List<GameObject>();
            int saved = active.handle;
            active = scene;
            foreach (Type script in SceneTable.scenes[scene.buildIndex].Value)
            {
                var go = new GameObject(script.Name) { autoComponents = true };
                go.SetActive(false);
                Component c = go.AddComponent(script);
                Placeholders[script] = c;
                created.Add(go);
            }
            foreach (GameObject go in created)
                foreach (Component c in go.components)
                    EngineLoop.FillPlaceholder(c);
            if (SceneTable.builders.TryGetValue(scene.name, out Action build))
            {
                var before = new HashSet<GameObject>(EngineLoop.SceneObjects());
                build();
                GameObject[] built = EngineLoop.SceneObjects().Where(g => !before.Contains(g) && g.transform.parent == null).ToArray();
                foreach (GameObject go in built)
                    foreach (Component c in go.GetComponentsInChildren<Component>(true))
                        if (!(c is Transform) && !Placeholders.ContainsKey(c.GetType())) Placeholders[c.GetType()] = c;
                foreach (GameObject go in built)
                {
                    go.autoComponents = true;
                    foreach (Component c in go.GetComponentsInChildren<Component>(true))
                        if (!(c is Transform)) EngineLoop.FillPlaceholder(c);
                    created.Add(go);
                }
            }
            if (mode == LoadSceneMode.Additive) active = loaded.First(s => s.handle == saved);
            foreach (GameObject go in created) go.SetActive(true);
            if (previous.handle != active.handle) activeSceneChanged?.Invoke(previous, active);
            sceneLoaded?.Invoke(scene, mode);
        }

        internal static void ResetScenes()
        {
            loaded.Clear();
            pending.Clear();
            pendingModes.Clear();
            active = default(Scene);
            Placeholders = new Dictionary<Type, Object>();
        }
    }
}
