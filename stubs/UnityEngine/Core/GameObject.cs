// Stand-in for Unity's UnityEngine.GameObject: components, active state, tag, layer, hierarchy search and the life cycle hooks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_Transform;
        bool m_ActiveSelf = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        internal bool autoComponents;
        internal int sceneHandle;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            // Every object gets a RectTransform here, even outside UI; Unity gives a plain
            // Transform unless a RectTransform is requested.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            this.components.Add(m_Transform);
            if (!asset) EngineLoop.Register(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted and compared as plain text; Unity throws on setting or searching
        /// for a tag that is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// No range check here; Unity rejects layers outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.parentInternal)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        internal bool InScene
        {
            get
            {
                if (m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.parentInternal)
                    if (t.m_GameObject.isAsset) return false;
                return true;
            }
        }

        internal bool Live { get { return InScene && activeInHierarchy; } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool wasLive = Live;
            List<Behaviour> before = wasLive ? LiveBehaviours() : null;
            m_ActiveSelf = value;
            if (!InScene) return;
            if (!wasLive && Live) EngineLoop.Activate(this);
            else if (wasLive && !Live) EngineLoop.Deactivate(before);
        }

        internal void ActivateNew()
        {
            if (Live) EngineLoop.Activate(this);
        }

        internal List<Behaviour> LiveBehaviours()
        {
            var list = new List<Behaviour>();
            CollectBehaviours(list);
            return list;
        }

        void CollectBehaviours(List<Behaviour> list)
        {
            if (!m_ActiveSelf) return;
            foreach (Component c in components)
                if (c is Behaviour b) list.Add(b);
            foreach (Transform child in m_Transform.children)
                child.m_GameObject.CollectBehaviours(list);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType) { return AddComponent(componentType, true); }

        internal Component AddComponent(Type componentType, bool awaken)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform)) return m_Transform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            Serialization.InitEmpty(c);
            components.Add(c);
            if (awaken && Live && OnDemand(componentType)) { autoComponents = true; EngineLoop.FillPlaceholder(c); }
            if (awaken && Live && c is Behaviour b) EngineLoop.Awaken(b);
            return c;
        }

        // A script that the game's global Singleton<T> creates on demand stands for the scene object that held it: its
        // serialized references are filled as a popup's are.
        static bool OnDemand(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (t.IsGenericType && t.Namespace == null && t.Name == "Singleton`1") return true;
            return false;
        }

        internal Component Find(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            // On an object flagged autoComponents, asking for a missing concrete engine component
            // adds one and fills its references; Unity's GetComponent would return null instead.
            if (autoComponents && type.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
            {
                Component added = AddComponent(type, false);
                EngineLoop.FillPlaceholder(added);
                if (Live && added is Behaviour b) EngineLoop.Awaken(b);
                return added;
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)Find(typeof(T)); }

        public Component GetComponent(Type type) { return Find(type); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in m_Transform.children)
            {
                if (!includeInactive && !child.m_GameObject.m_ActiveSelf) continue;
                T found = child.m_GameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !m_ActiveSelf) return;
            list.AddRange(components.OfType<T>());
            foreach (Transform child in m_Transform.children) child.m_GameObject.CollectInChildren(list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.parentInternal)
            {
                T found = t.m_GameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) received |= EngineLoop.CallMessage(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    if (go.m_Transform.parentInternal == null && path.StartsWith(go.name + "/"))
                    {
                        Transform t = go.m_Transform.Find(path.Substring(go.name.Length + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                }
                else if (go.name == name) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineLoop.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        internal GameObject CloneHierarchy(Dictionary<Object, Object> map)
        {
            var clone = new GameObject(name, false);
            clone.m_ActiveSelf = m_ActiveSelf;
            clone.tag = tag;
            clone.layer = layer;
            clone.autoComponents = autoComponents;
            map[this] = clone;
            map[m_Transform] = clone.m_Transform;
            m_Transform.CopyTo(clone.m_Transform);
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component copy = c.CloneComponent();
                copy.m_GameObject = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in m_Transform.children.ToArray())
            {
                GameObject childClone = child.m_GameObject.CloneHierarchy(map);
                childClone.m_Transform.SetParent(clone.m_Transform, false);
            }
            return clone;
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
