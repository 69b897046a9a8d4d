// Stand-in for Unity's UnityEngine.Component and UnityEngine.Behaviour.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject?.m_Transform; } }

        internal virtual Component CloneComponent()
        {
            // Copying starts from every field, private and non-serialized ones too, whereas
            // Unity's Instantiate copies only serialized fields.
            var copy = (Component)MemberwiseClone();
            Serialization.CopyCollections(copy);
            return copy;
        }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        internal bool awakened;
        internal bool started;
        internal bool onEnableCalled;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject == null || !m_GameObject.Live || !awakened) return;
                if (value) EngineLoop.Enable(this);
                else EngineLoop.Disable(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.Live; } }

        internal override Component CloneComponent()
        {
            var copy = (Behaviour)base.CloneComponent();
            copy.awakened = copy.started = copy.onEnableCalled = false;
            return copy;
        }
    }
}
