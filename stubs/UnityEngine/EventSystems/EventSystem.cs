// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the current event system (made on first ask, as every UI scene holds one); no pointer is ever over the UI.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        public static EventSystem current
        {
            get
            {
                s_EventSystems.RemoveAll(e => e == null);
                // Unity gives null when no event system is enabled; this stub makes one.
                if (s_EventSystems.Count == 0) new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_EventSystems.Count > 0 ? s_EventSystems[0] : null;
            }
        }

        public bool IsPointerOverGameObject() { return false; }

        protected virtual void OnEnable()
        {
            if (!s_EventSystems.Contains(this)) s_EventSystems.Add(this);
        }

        protected virtual void OnDisable() { s_EventSystems.Remove(this); }
    }
}
