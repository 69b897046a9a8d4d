// Stand-in for Unity's player loop: the frame loop that the host and the tests drive, calling the scripts' messages by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Every frame advances simulated time by exactly this step and runs FixedUpdate once;
        /// Unity's frames take real time and may run zero or several fixed steps per frame.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static Phase phase = Phase.Idle;

        enum Phase { Idle, Fixed, Update, EndOfFrame }

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        public static bool QuitRequested { get; internal set; }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            phase = Phase.Fixed;
            ForEachLive("FixedUpdate");
            RunCoroutines(c => c.waitOn is WaitForFixedUpdate);
            phase = Phase.Update;
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.m_Destroyed || b.started || !b.awakened || !b.isActiveAndEnabled) continue;
                b.started = true;
                if (Call(b, "Start", null) is IEnumerator routine && b is MonoBehaviour mb && mb.gameObject.activeInHierarchy)
                    StartRoutine(mb, routine, "Start");
            }
            ForEachLive("Update");
            RunInvokes();
            RunCoroutines(c => !(c.waitOn is WaitForEndOfFrame) && !(c.waitOn is WaitForFixedUpdate));
            ForEachLive("LateUpdate");
            SceneManagement.SceneManager.ProcessPending();
            phase = Phase.EndOfFrame;
            RunCoroutines(c => c.waitOn is WaitForEndOfFrame);
            phase = Phase.Idle;
            // Queued destruction happens after the end-of-frame coroutines, so a WaitForEndOfFrame
            // coroutine can still see objects destroyed this frame; Unity destroys them after the
            // Update loop and before rendering.
            RunDestroyQueue();
            PlayerPrefs.Flush();
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static bool RunUntil(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        public static void Reset()
        {
            for (int pass = 0; pass < 2; pass++)
                foreach (GameObject go in objects.ToArray())
                    if (go.m_Transform.parentInternal == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            QuitRequested = false;
            SceneManagement.SceneManager.ResetScenes();
            Time.ResetClock();
            PlayerPrefs.Reload();
            Resources.ResetCache();
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.m_Destroyed && b.isActiveAndEnabled) Call(b, "OnApplicationPause", paused);
        }

        internal static void Quit()
        {
            // The process keeps running: this sets QuitRequested, which stops Run, and calls
            // OnApplicationQuit at once, whereas Unity's Application.Quit ends the player.
            QuitRequested = true;
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.m_Destroyed) Call(b, "OnApplicationQuit", null);
            PlayerPrefs.Flush();
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.m_Destroyed && g.InScene).ToArray(); }

        internal static void Register(GameObject go)
        {
            go.sceneHandle = SceneManagement.SceneManager.ActiveHandle;
            objects.Add(go);
        }

        internal static void RegisterTree(GameObject go)
        {
            if (!objects.Contains(go)) Register(go);
            foreach (Transform child in go.m_Transform.children) RegisterTree(child.m_GameObject);
        }

        static void ForEachLive(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.m_Destroyed || !b.started || !b.isActiveAndEnabled) continue;
                Call(b, message, null);
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Behaviour b in go.LiveBehaviours())
            {
                if (b.m_Destroyed || !b.gameObject.Live) continue;
                Awaken(b);
            }
        }

        internal static void Awaken(Behaviour b)
        {
            if (!b.awakened)
            {
                b.awakened = true;
                behaviours.Add(b);
                Call(b, "Awake", null);
            }
            if (b.enabled && !b.onEnableCalled && !b.m_Destroyed && b.gameObject.Live) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.onEnableCalled = true;
            Call(b, "OnEnable", null);
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.onEnableCalled) return;
            b.onEnableCalled = false;
            Call(b, "OnDisable", null);
        }

        internal static void Deactivate(List<Behaviour> before)
        {
            foreach (Behaviour b in before)
            {
                if (b.m_Destroyed || b.gameObject.Live) continue;
                Disable(b);
                if (b is MonoBehaviour mb) StopRoutines(mb, c => true);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static bool Destroying(Object obj) { return destroyQueue.Exists(p => p.Key == obj); }

        static void RunDestroyQueue()
        {
            var due = destroyQueue.Where(p => p.Value <= Time.time).ToList();
            foreach (var p in due)
            {
                destroyQueue.Remove(p);
                DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                List<Behaviour> live = go.Live ? go.LiveBehaviours() : new List<Behaviour>();
                foreach (Behaviour b in live) Disable(b);
                DestroyTree(go);
                if (go.m_Transform.parentInternal != null) go.m_Transform.parentInternal.children.Remove(go.m_Transform);
            }
            else if (obj is Transform)
            {
                DestroyNow(((Transform)obj).gameObject);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.isActiveAndEnabled) Disable(b);
                    ReleaseBehaviour(b);
                }
                c.gameObject?.components.Remove(c);
                c.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.m_Transform.children.ToArray()) DestroyTree(child.m_GameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b) ReleaseBehaviour(b);
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
            objects.Remove(go);
        }

        static void ReleaseBehaviour(Behaviour b)
        {
            if (b.awakened && !b.m_Destroyed) Call(b, "OnDestroy", null);
            behaviours.Remove(b);
            if (b is MonoBehaviour mb)
            {
                StopRoutines(mb, c => true);
                invokes.RemoveAll(i => i.owner == mb);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && match(c)).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void RunCoroutines(Func<Coroutine, bool> inPhase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !inPhase(c) || !Ready(c)) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine c)
        {
            if (Time.frameCount < c.readyFrame) return false;
            switch (c.waitOn)
            {
                // Waits are measured against simulated time, which moves in steps of FrameTime, so
                // a delay ends on the first frame boundary at or after it, not at a wall-clock
                // instant.
                case WaitForSeconds _: return Time.time >= c.until;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction && nested == top))
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitOn = current;
                c.readyFrame = current is WaitForEndOfFrame && phase != Phase.EndOfFrame ? Time.frameCount : Time.frameCount + 1;
                if (current is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (entry.due > Time.time || !invokes.Contains(entry)) continue;
                if (entry.repeat > 0f) entry.due += entry.repeat;
                else invokes.Remove(entry);
                if (!entry.owner.m_Destroyed) CallByName(entry.owner, entry.method, null);
            }
        }

        static MethodInfo Find(Type type, string name, bool withArgument)
        {
            string key = type.FullName + ":" + name + ":" + withArgument;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (withArgument ? 1 : 0)
                    && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        static object Call(Behaviour b, string name, object argument)
        {
            MethodInfo m = Find(b.GetType(), name, argument != null) ?? (argument != null ? Find(b.GetType(), name, false) : null);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static object CallByName(MonoBehaviour b, string name, object argument)
        {
            MethodInfo m = Find(b.GetType(), name, argument != null) ?? Find(b.GetType(), name, false) ?? Find(b.GetType(), name, true);
            if (m == null)
            {
                Debug.LogError("Trying to call method " + b.GetType().Name + "." + name + " that does not exist.");
                return null;
            }
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static bool CallMessage(MonoBehaviour b, string name, object argument)
        {
            MethodInfo m = Find(b.GetType(), name, argument != null) ?? Find(b.GetType(), name, false) ?? Find(b.GetType(), name, true);
            if (m == null) return false;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        internal static void FillPlaceholder(Component c)
        {
            Serialization.FillReferences(c, SceneManagement.SceneManager.Placeholders);
            Serialization.ApplyLayout(c, SceneManagement.SceneManager.Placeholders);
        }
    }
}
